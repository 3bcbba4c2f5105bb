/*
 * Polls a value getter every frame and tweens an image's fill amount and gradient color toward the
 * value. New tweens start only when the value actually changes.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Common
{
    public class ProgressBar : MonoBehaviour
    {
        [SerializeField] protected Image ValuedImage;
        [SerializeField] private Gradient colorGradient;

        private float targetFillValue;

        public Func<float> ValueGetter
        {
            private get;
            set;
        }

        private void Update()
        {
            if (ValueGetter != null)
            {
                Refresh(ValueGetter.Invoke());
            }
        }

        private void Refresh(float fillValue)
        {
            // Unchanged values return early, so tweens are not restarted every frame while an
            // earlier one is still running.
            if (Mathf.Approximately(targetFillValue, fillValue))
            {
                return;
            }

            targetFillValue = fillValue;

            // The color is sampled from the gradient at the fill value, so a fill of 0 to 1 spans
            // the whole gradient.
            ValuedImage.DOColor(colorGradient.Evaluate(fillValue), 0.25f);
            ValuedImage.DOFillAmount(fillValue, 0.45f);
        }
    }
}
