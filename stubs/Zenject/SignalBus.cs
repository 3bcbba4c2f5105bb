// Stands in for Zenject's signals: SignalBus, SignalBusInstaller, DeclareSignal and BindSignal().ToMethod().FromResolve().
// Firing or subscribing to an undeclared signal throws, as in Zenject. A declared signal fired with no subscriber
// does nothing: Zenject's documented default is OptionalSubscriber, so OptionalSubscriber() changes nothing here
// (RequireSubscriber is never used by the game).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenject
{
    public partial class SignalBus
    {
        /// <summary>
        /// Each bus holds only its own declarations. Unlike Zenject's, a bus made in a child
        /// container has no link to its parent's bus, so a signal declared only on the parent's bus
        /// throws here when fired or subscribed to.
        /// </summary>
        private readonly Dictionary<Type, List<KeyValuePair<object, Action<object>>>> subscriptions =
            new Dictionary<Type, List<KeyValuePair<object, Action<object>>>>();

        internal void Declare(Type signalType)
        {
            if (subscriptions.ContainsKey(signalType)) throw new ZenjectException($"Signal '{signalType}' declared twice.");
            subscriptions[signalType] = new List<KeyValuePair<object, Action<object>>>();
        }

        public void Fire<TSignal>() => Fire(typeof(TSignal), Activator.CreateInstance(typeof(TSignal)));

        public void Fire<TSignal>(TSignal signal) => Fire(typeof(TSignal), signal);

        public void Fire(object signal) => Fire(signal.GetType(), signal);

        private void Fire(Type signalType, object signal)
        {
            var list = Declared(signalType, "Fired");
            foreach (var subscription in list.ToArray())
                if (list.Contains(subscription)) subscription.Value(signal);
        }

        public void Subscribe<TSignal>(Action<TSignal> callback) => Subscribe(typeof(TSignal), callback, s => callback((TSignal)s));

        internal void Subscribe(Type signalType, object key, Action<object> handler)
        {
            var list = Declared(signalType, "Subscribed to");
            if (list.Any(s => Equals(s.Key, key)))
                throw new ZenjectException($"Tried subscribing to the same signal '{signalType}' with the same callback.");
            list.Add(new KeyValuePair<object, Action<object>>(key, handler));
        }

        public void Unsubscribe<TSignal>(Action<TSignal> callback)
        {
            var list = Declared(typeof(TSignal), "Unsubscribed from");
            var index = list.FindIndex(s => Equals(s.Key, callback));
            if (index < 0)
                throw new ZenjectException($"Called unsubscribe for signal '{typeof(TSignal)}' but could not find corresponding subscribe.");
            list.RemoveAt(index);
        }

        private List<KeyValuePair<object, Action<object>>> Declared(Type signalType, string what) =>
            subscriptions.TryGetValue(signalType, out var list) ? list
                : throw new ZenjectException($"{what} undeclared signal '{signalType}'.");
    }

    public partial class SignalBusInstaller : Installer<SignalBusInstaller>
    {
        public override void InstallBindings() => Container.Bind<SignalBus>().AsSingle();
    }

    public partial class DeclareSignalIdRequireHandlerAsyncTickPriorityCopyBinder
    {
        public DeclareSignalIdRequireHandlerAsyncTickPriorityCopyBinder OptionalSubscriber() => this;
    }

    public partial class BindSignalToBinder<TSignal>
    {
        private readonly DiContainer container;

        internal BindSignalToBinder(DiContainer container) => this.container = container;

        public BindSignalFromBinder<TObject, TSignal> ToMethod<TObject>(Func<TObject, Action> handlerGetter) =>
            new BindSignalFromBinder<TObject, TSignal>(container, handlerGetter);
    }

    public partial class BindSignalFromBinder<TObject, TSignal>
    {
        private readonly DiContainer container;
        private readonly Func<TObject, Action> handlerGetter;

        internal BindSignalFromBinder(DiContainer container, Func<TObject, Action> handlerGetter)
        {
            this.container = container;
            this.handlerGetter = handlerGetter;
        }

        // The handler object is looked up in the container each time the signal fires.
        public void FromResolve() =>
            container.Startup.Add(() => container.Resolve<SignalBus>()
                .Subscribe(typeof(TSignal), new object(), _ => handlerGetter(container.Resolve<TObject>())()));
    }

    public partial class DiContainer
    {
        public DeclareSignalIdRequireHandlerAsyncTickPriorityCopyBinder DeclareSignal<TSignal>()
        {
            Resolve<SignalBus>().Declare(typeof(TSignal));
            return new DeclareSignalIdRequireHandlerAsyncTickPriorityCopyBinder();
        }

        public BindSignalToBinder<TSignal> BindSignal<TSignal>() => new BindSignalToBinder<TSignal>(this);
    }
}
