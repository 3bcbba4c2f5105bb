// Stands in for DOTween's static entry points: DOTween.To / DOTween.Sequence and DOVirtual.DelayedCall.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static partial class DOTween
    {
        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            To<float, FloatOptions>(getter, setter, endValue, duration, Lerp, null);

        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
            To<int, NoOptions>(getter, setter, endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * t), null);

        public static Sequence Sequence() => new Sequence();

        // Unclamped, so Incremental loops and overshooting eases go past the end value.
        internal static float Lerp(float a, float b, float t) => a + (b - a) * t;
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
        internal static Color Lerp(Color a, Color b, float t) => a + (b - a) * t;

        internal static TweenerCore<T, T, TOptions> To<T, TOptions>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, object target) where TOptions : struct =>
            new TweenerCore<T, T, TOptions>(getter, setter, endValue, duration, v => v, v => v, lerp) { target = target };
    }

    public static partial class DOVirtual
    {
        // An empty sequence as long as the delay, calling back on completion.
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var sequence = DOTween.Sequence();
            sequence.duration = delay;
            sequence.isIndependentUpdate = ignoreTimeScale;
            // The callback fires once, at the end, in this stub; DOTween sets it with
            // OnStepComplete, so under SetLoops it fires after every loop.
            sequence.onComplete = callback;
            return sequence;
        }
    }
}
