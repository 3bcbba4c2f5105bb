using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Shared.UI
{
    /// <summary>
    /// A fill bar that can jump to a value or tween between two values, and fade in and out.
    /// Tweens run on unscaled time, as the summary does.
    /// </summary>
    public class AnimatedProgress : MonoBehaviour
    {
        [SerializeField] private Image fill;
        [SerializeField] private CanvasGroup canvasGroup;
        [SerializeField] private float duration = 1f;
        [SerializeField] private float fadeDuration = 0.2f;

        private Tween tween;

        public void Set(float value)
        {
            tween?.Kill();
            fill.fillAmount = value;
        }

        public void Set(float from, float to, Action onComplete)
        {
            Set(from);
            tween = fill.DOFillAmount(to, duration).SetUpdate(true).OnComplete(() => onComplete?.Invoke());
        }

        /// <summary>
        /// Jumps a running fill to its end, which also runs its callback.
        /// </summary>
        public void CompleteAnimation()
        {
            tween?.Complete();
        }

        public void Fade(bool visible)
        {
            canvasGroup.DOFade(visible ? 1f : 0f, fadeDuration).SetUpdate(true);
        }
    }
}
