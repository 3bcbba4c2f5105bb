/*
 * A Zenject installer that registers the existing PopUpsManager singleton and routes
 * ItemUnaffordableSignal to that manager's can't-afford popup.
 */
using Game.Utils;
using FenteRa.Upgrades.Signals;
using Shared.WindowSystem.Popups;
using UnityEngine;
using Zenject;

namespace Shared.Installers
{
    public class UIInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Bind();
            Debug.Log("UI Installed");
        }

        private void Bind()
        {
            PopUpsManager popUpsManager = Singleton<PopUpsManager>.Instance;
            Container.Bind<PopUpsManager>().FromInstance(popUpsManager);
            // FromResolve uses the PopUpsManager instance bound above rather than creating a new
            // one.
            Container.BindSignal<ItemUnaffordableSignal>().ToMethod<PopUpsManager>(p => p.ShowCantAffordItemPopup).FromResolve();
        }
    }
}
