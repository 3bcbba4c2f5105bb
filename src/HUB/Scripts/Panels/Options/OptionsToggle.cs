/*
 * Base for option toggles that loads a subclass value into the Toggle on enable and writes every
 * later change back through the subclass setter.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HUB.Scripts.Panels.Options
{
    [RequireComponent(typeof(Toggle))]
    public abstract class OptionsToggle : MonoBehaviour
    {
        private Toggle toggle;

        private Toggle Toggle => toggle ? toggle : toggle = this.GetComponent<Toggle>();
        protected abstract bool ToggleValue { get; set; }

        private void OnEnable()
        {
            // Set before the listener is added, so showing the stored value does not run the
            // setter or its side effects.
            Toggle.isOn = ToggleValue;
            Toggle.onValueChanged.AddListener(OnToggleChanged);
        }

        private void OnToggleChanged(bool isOn)
        {
            ToggleValue = isOn;
        }

        private void OnDisable()
        {
            Toggle.onValueChanged.RemoveListener(OnToggleChanged);
        }
    }
}
