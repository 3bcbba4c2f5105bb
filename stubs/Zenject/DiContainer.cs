// Stands in for Zenject's DiContainer: bindings (contract -> instance, new concrete, single or transient),
// constructor and [Inject] member injection, parent containers, NonLazy roots.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Zenject
{
    internal sealed class BindInfo
    {
        internal Type Concrete;
        internal object Instance;
        internal bool HasInstance, Single, NonLazy;
    }

    public partial class DiContainer
    {
        private const BindingFlags Members = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private readonly DiContainer parent;
        private readonly Dictionary<Type, List<BindInfo>> bindings = new Dictionary<Type, List<BindInfo>>();
        private readonly List<BindInfo> infos = new List<BindInfo>();
        private readonly Dictionary<Type, object> singletons = new Dictionary<Type, object>();
        private readonly HashSet<Type> building = new HashSet<Type>();
        internal readonly List<Action> Startup = new List<Action>();

        public DiContainer(DiContainer parent = null)
        {
            this.parent = parent;
            Bind<DiContainer>().FromInstance(this);
        }

        public ConcreteIdBinderGeneric<TContract> Bind<TContract>() =>
            new ConcreteIdBinderGeneric<TContract>(AddBinding(typeof(TContract), typeof(TContract)));

        public FromBinder BindInterfacesAndSelfTo<T>() =>
            new FromBinder(AddBinding(typeof(T), typeof(T).GetInterfaces().Append(typeof(T)).ToArray()));

        private BindInfo AddBinding(Type concrete, params Type[] contracts)
        {
            var info = new BindInfo { Concrete = concrete };
            infos.Add(info);
            foreach (var contract in contracts)
            {
                if (!bindings.TryGetValue(contract, out var list)) bindings[contract] = list = new List<BindInfo>();
                list.Add(info);
            }
            return info;
        }

        public bool HasBinding<TContract>()
        {
            for (var c = this; c != null; c = c.parent)
                if (c.bindings.ContainsKey(typeof(TContract))) return true;
            return false;
        }

        public TContract Resolve<TContract>() => (TContract)Resolve(typeof(TContract));

        public object Resolve(Type contract) =>
            TryResolve(contract, out var result) ? result : throw new ZenjectException($"Unable to resolve '{contract}'.");

        public TContract TryResolve<TContract>() where TContract : class => TryResolve(typeof(TContract), out var result) ? (TContract)result : null;

        /// <summary>
        /// There is no collection lookup: a List&lt;T&gt; contract resolves only when bound itself,
        /// while Zenject fills it from every T binding.
        /// </summary>
        private bool TryResolve(Type contract, out object result)
        {
            for (var c = this; c != null; c = c.parent)
            {
                if (!c.bindings.TryGetValue(contract, out var list)) continue;
                if (list.Count > 1) throw new ZenjectException($"Found multiple matches when only one was expected for type '{contract}'.");
                result = c.Provide(list[0]);
                return true;
            }
            result = null;
            return false;
        }

        private object Provide(BindInfo info)
        {
            if (info.HasInstance) return info.Instance;
            if (!info.Single) return Build(info.Concrete);
            if (!singletons.TryGetValue(info.Concrete, out var instance))
                singletons[info.Concrete] = instance = Build(info.Concrete);
            return instance;
        }

        // Zenject's choice: the [Inject] constructor, else the only public one, else the one with fewest parameters.
        private object Build(Type concrete)
        {
            if (!building.Add(concrete)) throw new ZenjectException($"Circular dependency while building '{concrete}'.");
            try
            {
                var ctors = concrete.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                var ctor = ctors.FirstOrDefault(c => c.IsDefined(typeof(InjectAttribute)))
                           ?? (ctors.Count(c => c.IsPublic) == 1 ? ctors.First(c => c.IsPublic) : ctors.OrderBy(c => c.GetParameters().Length).FirstOrDefault());
                var instance = ctor == null ? Activator.CreateInstance(concrete) : ctor.Invoke(Arguments(ctor, concrete));
                Inject(instance);
                return instance;
            }
            finally
            {
                building.Remove(concrete);
            }
        }

        // Fields and properties first, then methods; base classes before derived ones.
        public void Inject(object injectable)
        {
            var types = new List<Type>();
            for (var t = injectable.GetType(); t != null && t != typeof(object); t = t.BaseType) types.Insert(0, t);
            foreach (var t in types)
            {
                foreach (var field in t.GetFields(Members).Where(f => f.IsDefined(typeof(InjectAttribute))))
                    field.SetValue(injectable, Get(field.FieldType, t));
                foreach (var property in t.GetProperties(Members).Where(p => p.IsDefined(typeof(InjectAttribute))))
                    property.SetValue(injectable, Get(property.PropertyType, t));
            }
            foreach (var t in types)
            foreach (var method in t.GetMethods(Members).Where(m => m.IsDefined(typeof(InjectAttribute))))
                method.Invoke(injectable, Arguments(method, t));
        }

        private object[] Arguments(MethodBase method, Type owner) =>
            method.GetParameters().Select(p => TryResolve(p.ParameterType, out var value) ? value
                : p.HasDefaultValue ? p.DefaultValue
                : throw new ZenjectException($"Unable to resolve '{p.ParameterType}' while building '{owner}'.")).ToArray();

        private object Get(Type contract, Type owner) =>
            TryResolve(contract, out var value) ? value : throw new ZenjectException($"Unable to resolve '{contract}' while injecting '{owner}'.");

        // Run once the installers are done: creates the NonLazy bindings and hooks up BindSignal handlers.
        internal void ResolveRoots()
        {
            // Only NonLazy bindings are built and Startup actions run, in the order added; nothing
            // calls IInitializable.Initialize or ITickable.Tick as Zenject's kernel does.
            foreach (var info in infos.Where(i => i.NonLazy).ToList()) Provide(info);
            foreach (var action in Startup) action();
        }
    }
}
