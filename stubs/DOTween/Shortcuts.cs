// Stands in for DOTween's shortcut extensions (ShortcutExtensions for Transform/Material/Component, and the
// UI and Sprite modules). Punches oscillate around the start value and shakes jump to random offsets that
// fade out (vibrato new points a second, randomness not shaped); both end exactly at the start value.
using System;
using System.Linq;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To<Vector3, VectorOptions>(() => target.position, v => target.position = v, endValue, duration, DOTween.Lerp, target);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To<Vector3, VectorOptions>(() => target.localPosition, v => target.localPosition = v, endValue, duration, DOTween.Lerp, target);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration) =>
            DOTween.To<Vector3, VectorOptions>(() => target.localScale, v => target.localScale = v, endValue, duration, DOTween.Lerp, target);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        // Euler angles, each axis taking the shorter way round.
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration) =>
            new TweenerCore<Quaternion, Vector3, QuaternionOptions>(() => target.localRotation, q => target.localRotation = q, endValue, duration,
                q => q.eulerAngles, Quaternion.Euler,
                (a, b, t) => a + new Vector3(Shortest(a.x, b.x), Shortest(a.y, b.y), Shortest(a.z, b.z)) * t) { target = target };

        private static float Shortest(float from, float to)
        {
            var d = (to - from) % 360;
            return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
        }

        public static TweenerCore<float, float, FloatOptions> DOFloat(this Material target, float endValue, string property, float duration) =>
            DOTween.To<float, FloatOptions>(() => target.GetFloat(property), v => target.SetFloat(property, v), endValue, duration, DOTween.Lerp, target);

        /// <summary>
        /// Elasticity is not clamped in this stub, so 1.5 sends each backward swing to 1.5 times
        /// the punch size past the start; DOTween clamps elasticity to 0..1.
        /// </summary>
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) =>
            Offset(target, () => target.localPosition, v => target.localPosition = v, duration, Punch(punch, vibrato, elasticity));

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) =>
            Offset(target, () => target.localScale, v => target.localScale = v, duration, Punch(punch, vibrato, elasticity));

        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) =>
            Offset(target, () => target.localRotation.eulerAngles, v => target.localRotation = Quaternion.Euler(v), duration, Punch(punch, vibrato, elasticity));

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90) =>
            target.DOShakePosition(duration, new Vector3(strength, strength, strength), vibrato, randomness);

        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90) =>
            Offset(target, () => target.localPosition, v => target.localPosition = v, duration, Shake(strength, vibrato * duration));

        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90, int vibrato = 10, float randomness = 90) =>
            Offset(target, () => target.localRotation.eulerAngles, v => target.localRotation = Quaternion.Euler(v), duration,
                Shake(new Vector3(strength, strength, strength), vibrato * duration));

        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90) =>
            Offset(target, () => target.localScale, v => target.localScale = v, duration,
                Shake(new Vector3(strength, strength, strength), vibrato * duration));

        // Kills the running tweens made for this target; returns how many.
        public static int DOKill(this Component target, bool complete = false)
        {
            var count = 0;
            foreach (var tween in TweenManager.Running.Where(t => ReferenceEquals(t.target, target)).ToArray())
            {
                tween.KillTween(complete);
                count++;
            }
            return count;
        }

        // A 0..1 driver tween that puts the value at start + offset(progress); the start is read when it starts.
        private static Tweener Offset(Transform target, Func<Vector3> get, Action<Vector3> set, float duration, Func<float, Vector3> offset)
        {
            var origin = Vector3.zero;
            return DOTween.To<float, FloatOptions>(() => { origin = get(); return 0f; }, x => set(origin + offset(x)), 1f, duration, DOTween.Lerp, target);
        }

        // Half-waves that shrink to nothing, the ones going back scaled by elasticity.
        private static Func<float, Vector3> Punch(Vector3 punch, int vibrato, float elasticity) => t =>
        {
            var wave = Mathf.Sin(t * Mathf.PI * (vibrato + 1));
            return punch * ((1 - t) * (wave < 0 ? wave * elasticity : wave));
        };

        private static Func<float, Vector3> Shake(Vector3 strength, float points)
        {
            var step = -1;
            var direction = Vector3.zero;
            return t =>
            {
                if (t >= 1) return Vector3.zero;
                var current = (int)(t * Math.Max(points, 1));
                if (current != step)
                {
                    step = current;
                    direction = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
                }
                return Vector3.Scale(direction, strength) * (1 - t);
            };
        }
    }

    public static partial class DOTweenModuleUI
    {
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic target, Color endValue, float duration) =>
            DOTween.To<Color, ColorOptions>(() => target.color, c => target.color = c, endValue, duration, DOTween.Lerp, target);

        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration) =>
            DOTween.To<float, FloatOptions>(() => target.alpha, v => target.alpha = v, endValue, duration, DOTween.Lerp, target);

        /// <summary>
        /// The end value is not clamped here: tweening from 0 to 2 over 1 second reaches a full bar
        /// (Image clamps fillAmount to 0..1) after half a second, while DOTween clamps the end to 1
        /// and fills over the whole second.
        /// </summary>
        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration) =>
            DOTween.To<float, FloatOptions>(() => target.fillAmount, v => target.fillAmount = v, endValue, duration, DOTween.Lerp, target);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration) =>
            DOTween.To<Vector3, VectorOptions>(() => target.anchoredPosition3D, v => target.anchoredPosition3D = v, endValue, duration, DOTween.Lerp, target);
    }

    public static partial class DOTweenModuleSprite
    {
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this SpriteRenderer target, Color endValue, float duration) =>
            DOTween.To<Color, ColorOptions>(() => target.color, c => target.color = c, endValue, duration, DOTween.Lerp, target);
    }
}
