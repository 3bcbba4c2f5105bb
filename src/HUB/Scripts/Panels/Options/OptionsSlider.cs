/*
 * Base for option sliders. It syncs the Slider component with a value that subclasses provide and
 * writes each change straight back. It reports a final change once the pointer is released.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HUB.Scripts.Panels.Options
{
    [RequireComponent(typeof (Slider))]
    public abstract class OptionsSlider : MonoBehaviour, IPointerUpHandler
    {
        private Slider slider;
        private bool valueChanged;

        /// <summary>
        /// Looks the Slider up on first use and caches it in the field.
        /// </summary>
        private Slider Slider => slider ? slider : slider = this.GetComponent<Slider>();
        protected abstract float SliderValue { get; set; }

        private void OnEnable()
        {
            // Set before the listener is added, so loading the stored value neither writes it back
            // nor marks a change.
            Slider.value = SliderValue;
            Slider.onValueChanged.AddListener(OnSliderChanged);
        }

        protected virtual void OnDragEnd() { }

        protected virtual void OnFinalValueChanged() { }

        private void OnSliderChanged(float value)
        {
            SliderValue = value;
            // Remembers that a change happened during this drag, so the release can tell it apart
            // from a tap that changed nothing.
            valueChanged = true;
        }

        private void OnDisable()
        {
            Slider.onValueChanged.RemoveListener(OnSliderChanged);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            OnDragEnd();
            if (valueChanged)
            {
                OnFinalValueChanged();
            }

            // Cleared after each release, so the next drag starts unflagged.
            valueChanged = false;
        }
    }
}
