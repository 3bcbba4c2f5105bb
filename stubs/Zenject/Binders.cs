// Stands in for Zenject's fluent binders: Bind<T>().To<TC>() / FromInstance(x) / AsSingle() / NonLazy().
// Without AsSingle a binding makes a new object on each resolve (Zenject's transient default).
namespace Zenject
{
    public partial class ConditionCopyNonLazyBinder
    {
        internal readonly BindInfo Info;

        internal ConditionCopyNonLazyBinder(BindInfo info) => Info = info;

        public void NonLazy() => Info.NonLazy = true;
    }

    public partial class ScopeConcreteIdArgConditionCopyNonLazyBinder : ConditionCopyNonLazyBinder
    {
        internal ScopeConcreteIdArgConditionCopyNonLazyBinder(BindInfo info) : base(info) { }

        public ConditionCopyNonLazyBinder AsSingle()
        {
            Info.Single = true;
            return this;
        }
    }

    public partial class FromBinder : ScopeConcreteIdArgConditionCopyNonLazyBinder
    {
        internal FromBinder(BindInfo info) : base(info) { }

        public ScopeConcreteIdArgConditionCopyNonLazyBinder FromInstance(object instance)
        {
            // Accepts any object unchecked, so a wrong type fails only once resolved; Zenject
            // checks the instance against the contract.
            Info.Instance = instance;
            Info.HasInstance = true;
            return this;
        }
    }

    public partial class ConcreteIdBinderGeneric<TContract> : FromBinder
    {
        internal ConcreteIdBinderGeneric(BindInfo info) : base(info) { }

        public FromBinder To<TConcrete>() where TConcrete : TContract
        {
            Info.Concrete = typeof(TConcrete);
            return this;
        }
    }
}
