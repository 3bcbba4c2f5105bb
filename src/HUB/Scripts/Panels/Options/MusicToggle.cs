/*
 * Toggle for music that mutes or unmutes the music channel, stores the choice in the player's
 * settings and logs an on or off event.
 */
using Core;
using Core.Application;
using SELNOMEX.Audio.API;

namespace HUB.Scripts.Panels.Options
{
    public class MusicToggle : OptionsToggle
    {
        protected override bool ToggleValue
        {
            // The displayed state comes from the audio mute flag, not from the saved setting.
            get { return !HAudio.Music.IsMuted; }
            set
            {
                App.PlayerProfile.SettingsData.MusicOn = value;
                HAudio.Music.SetMute(!value);
                // Each change through the toggle sends exactly one event, on or off, matching the
                // new value.
                SendAnalyticsEvent(value);
            }
        }

        private static void SendAnalyticsEvent(bool value)
        {
            if (value)
            {
                Analytics.MusicOn();
            }
            else
            {
                Analytics.MusicOff();
            }
        }
    }
}
