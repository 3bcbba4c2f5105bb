/*
 * Toggle for sound effects that mutes or unmutes the sound channel, saves the choice to settings
 * and logs an on or off event.
 */
using Core;
using Core.Application;
using SELNOMEX.Audio.API;

namespace HUB.Scripts.Panels.Options
{
    public class SfxToggle : OptionsToggle
    {
        protected override bool ToggleValue
        {
            // Reads the current mute flag from audio rather than the saved setting.
            get { return !HAudio.Sound.IsMuted; }
            set
            {
                App.PlayerProfile.SettingsData.SoundOn = value;
                HAudio.Sound.SetMute(!value);
                SendAnalyticsEvent(value);
            }
        }

        private static void SendAnalyticsEvent(bool value)
        {
            if (value)
            {
                Analytics.SoundOn();
            }
            else
            {
                Analytics.SoundOff();
            }
        }
    }
}
