/*
 * Slider that reads and writes the input sensitivity in the player's settings and logs the value
 * once a drag is released.
 */
using Core;
using Core.Application;

namespace HUB.Scripts.Panels.Options
{
    public class InputSensitivitySlider : OptionsSlider
    {
        protected override float SliderValue
        {
            get { return App.PlayerProfile.SettingsData.InputSensitivity; }
            set { App.PlayerProfile.SettingsData.InputSensitivity = value; }
        }

        protected override void OnFinalValueChanged()
        {
            base.OnFinalValueChanged();

            // Runs only after a pointer release that followed a change, so one drag sends one
            // event with its final value.
            Analytics.SensitivitySet(SliderValue);
        }
    }
}
