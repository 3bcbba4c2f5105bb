// Stands in for DOTween's Ease, LoopType and UpdateType enums (DOTween's member order, as serialized)
// and its easing equations. Flash eases: amplitude = number of flashes (even ends at the start value),
// period (intensity decay) is not applied. INTERNAL_Zero plays as Linear.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Unset, Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart,
        InQuint, OutQuint, InOutQuint,
        InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic,
        InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce,
        Flash, InFlash, OutFlash, InOutFlash,
        INTERNAL_Zero, INTERNAL_Custom
    }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum UpdateType { Normal, Late, Fixed, Manual }

    internal static partial class EaseFunctions
    {
        internal static float Evaluate(Ease ease, float t, float amplitude, float period, AnimationCurve curve)
        {
            if (ease == Ease.INTERNAL_Custom) return curve.Evaluate(t);
            if (ease == Ease.Unset) ease = Ease.OutQuad;
            if (ease >= Ease.Flash && ease <= Ease.InOutFlash)
            {
                // A triangle wave over the flashes; the In/Out variants shape each flash like Quad.
                var u = t * amplitude;
                var step = Math.Min((int)u, (int)amplitude);
                var f = u - step;
                if (ease != Ease.Flash) f = Evaluate(Ease.InQuad + (ease - Ease.InFlash), f, amplitude, period, null);
                return step % 2 == 0 ? f : 1 - f;
            }
            if (ease < Ease.InSine || ease > Ease.InOutBounce) return t;
            var family = (ease - Ease.InSine) / 3;
            switch ((ease - Ease.InSine) % 3)
            {
                case 0: return In(family, t, amplitude, period);
                case 1: return 1 - In(family, 1 - t, amplitude, period);
                default: return t < 0.5f ? In(family, 2 * t, amplitude, period) / 2 : 1 - In(family, 2 - 2 * t, amplitude, period) / 2;
            }
        }

        // The "In" curve of each family (Sine, Quad, Cubic, Quart, Quint, Expo, Circ, Elastic, Back, Bounce).
        private static float In(int family, float t, float amplitude, float period)
        {
            switch (family)
            {
                case 0: return 1 - Mathf.Cos(t * Mathf.PI / 2);
                case 1: case 2: case 3: case 4: return Mathf.Pow(t, family + 1);
                case 5: return t <= 0 ? 0 : Mathf.Pow(2, 10 * (t - 1));
                case 6: return 1 - Mathf.Sqrt(1 - t * t);
                case 7:
                    if (t <= 0 || t >= 1) return t;
                    var p = period == 0 ? 0.3f : period;
                    var a = Math.Max(amplitude, 1);
                    var s = p / (2 * Mathf.PI) * Mathf.Asin(1 / a);
                    return -(a * Mathf.Pow(2, 10 * (t - 1)) * Mathf.Sin((t - 1 - s) * 2 * Mathf.PI / p));
                case 8: return t * t * ((amplitude + 1) * t - amplitude);
                default: return 1 - OutBounce(1 - t);
            }
        }

        private static float OutBounce(float t)
        {
            if (t < 1 / 2.75f) return 7.5625f * t * t;
            if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
            if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
            return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
        }
    }
}
