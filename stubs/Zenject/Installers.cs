// Stands in for Zenject's installers: MonoInstaller (a component a context runs) and Installer<T> (plain, static Install).
using UnityEngine;

namespace Zenject
{
    public partial class MonoInstaller : MonoBehaviour
    {
        protected internal DiContainer Container { get; internal set; }

        public virtual void InstallBindings()
        {
        }
    }

    public abstract partial class Installer<TDerived> where TDerived : Installer<TDerived>, new()
    {
        protected DiContainer Container { get; private set; }

        public abstract void InstallBindings();

        public static void Install(DiContainer container) => new TDerived { Container = container }.InstallBindings();
    }
}
