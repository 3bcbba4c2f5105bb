// Stands in for DOTween's TweenerCore<T1,T2,TPlugOptions> (a tween of one value through a getter/setter),
// DOGetter/DOSetter and the plugin option structs.
using System;
using DG.Tweening.Core.Enums;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public partial class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue, endValue;
        private readonly DOGetter<T1> getter;
        private readonly DOSetter<T1> setter;
        private readonly Func<T1, T2> read;
        private readonly Func<T2, T1> write;
        private readonly Func<T2, T2, float, T2> lerp;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration,
            Func<T1, T2> read, Func<T2, T1> write, Func<T2, T2, float, T2> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.read = read;
            this.write = write;
            this.lerp = lerp;
        }

        // The start value is read when the tween starts (after its delay), unless it was set already.
        internal override void Startup() => startValue = read(getter());

        internal override void Render(float from, float to, int loop, UpdateMode mode) =>
            setter(write(lerp(startValue, endValue, Eased(to) + (loopType == LoopType.Incremental ? loop : 0))));

        // Sets the start value and rewinds to it at once.
        public TweenerCore<T1, T2, TPlugOptions> ChangeStartValue(T2 newStartValue, float newDuration = -1)
        {
            startValue = newStartValue;
            startupDone = true;
            if (newDuration > 0) duration = newDuration;
            Goto(0, UpdateMode.IgnoreOnUpdate);
            return this;
        }

        public override Tweener ChangeStartValue(object newStartValue, float newDuration = -1) =>
            ChangeStartValue((T2)newStartValue, newDuration);

        // From(): the current value becomes the end, the given end the start, applied at once.
        internal override void SetFrom()
        {
            var current = read(getter());
            ChangeStartValue(endValue);
            endValue = current;
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public partial struct NoOptions { }
    public partial struct FloatOptions { }
    public partial struct VectorOptions { }
    public partial struct ColorOptions { }
    public partial struct QuaternionOptions { }
}
