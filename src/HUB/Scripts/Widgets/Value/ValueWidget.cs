/*
 * Base label for numbers and strings. SetValue(float) records the number, raises
 * OnNumericValueChanged with it, and formats it through BigNumbersHelper or plain ToString. It
 * then passes the result to SetText, which writes the label and raises OnValueChanaged.
 */
using System;
using System.Globalization;
using DG.Tweening;
using Game;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace HUB.Scripts.Widgets.Value
{
    public class ValueWidget : MonoBehaviour
    {
        [SerializeField] private bool useBigNumbersConverter;
        [SerializeField] protected TextMeshProUGUI text;
        
        private Tweener tween;
        private float currentNumericValue;

        /// <summary>
        /// Starts with an empty delegate, so raising it without listeners does nothing.
        /// </summary>
        public event Action<float> OnNumericValueChanged = delegate {  };
        public UnityEvent OnValueChanaged;
        
        public virtual void SetValue(float value)
        {
            currentNumericValue = value;
            OnNumericValueChanged?.Invoke(value);
            // The converter path casts to long, dropping the fraction, e.g. 12.7 becomes 12.
            string result = useBigNumbersConverter ? BigNumbersHelper.GetConvertedNumber((long)value) : value.ToString();
            SetText(result);
        }

        public virtual void SetValue(string value)
        {
            SetText(value);
        }

        public void Reset()
        {
            tween?.Kill();
            // Writes "0" directly, so OnValueChanaged is not raised.
            text.text = "0";
        }

        public virtual void SetText(string value)
        {
            text.text = value;
            OnValueChanaged?.Invoke();
        }
        
        public virtual void SetText(float value)
        {
            // Invariant culture keeps the decimal point a dot in any device locale, unlike
            // SetValue's plain ToString.
            SetText(value.ToString(CultureInfo.InvariantCulture));
        }

        
    }
}
