// Stands in for Zenject's ProjectContext and SceneContext: on Awake (or Run) a context makes its container,
// runs its MonoInstallers, injects every loaded MonoBehaviour not injected yet (inactive ones too; a host builds
// the scene inactive and activates it after the context ran, as Unity's SceneContext injects before the
// scene's Awake/OnEnable), then creates the NonLazy bindings.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Zenject
{
    public abstract partial class Context : MonoBehaviour
    {
        private static readonly ConditionalWeakTable<MonoBehaviour, object> Injected = new ConditionalWeakTable<MonoBehaviour, object>();

        [SerializeField] private List<MonoInstaller> _monoInstallers = new List<MonoInstaller>();

        public IEnumerable<MonoInstaller> Installers
        {
            get => _monoInstallers;
            set => _monoInstallers = value.ToList();
        }

        public DiContainer Container { get; private set; }

        protected abstract DiContainer ParentContainer { get; }

        protected virtual void Awake() => Run();

        public void Run()
        {
            if (Container != null) return;
            Container = new DiContainer(ParentContainer);
            foreach (var installer in _monoInstallers)
            {
                installer.Container = Container;
                installer.InstallBindings();
            }
            foreach (var behaviour in FindObjectsOfType<MonoBehaviour>(true))
                if (Injected.TryAdd(behaviour, null)) Container.Inject(behaviour);
            Container.ResolveRoots();
        }
    }

    public partial class ProjectContext : Context
    {
        private static ProjectContext instance;

        public static ProjectContext Instance
        {
            get
            {
                if (instance == null) new GameObject(nameof(ProjectContext)).AddComponent<ProjectContext>().Run();
                return instance;
            }
        }

        protected override DiContainer ParentContainer => null;

        protected override void Awake()
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            base.Awake();
        }
    }

    public partial class SceneContext : Context
    {
        protected override DiContainer ParentContainer => ProjectContext.Instance.Container;
    }
}
