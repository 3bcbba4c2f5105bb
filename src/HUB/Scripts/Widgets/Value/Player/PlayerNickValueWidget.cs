/*
 * Shows the player's name and updates it whenever the profile reports a change. Each step checks
 * App.PlayerProfile for null. With no profile, the widget subscribes to nothing and keeps whatever
 * text it already has.
 */
using Core.Application;
using FenteRa.Api;

namespace HUB.Scripts.Widgets.Value.Player
{
    public class PlayerNickValueWidget : ValueWidget
    {
        private void Awake()
        {
            if (App.PlayerProfile != null)
            {
                App.PlayerProfile.OnPlayerNameChanged += Refresh;
            }
        }

        private void OnDestroy()
        {
            if (App.PlayerProfile != null)
            {
                App.PlayerProfile.OnPlayerNameChanged -= Refresh;
            }
        }

        private void OnEnable()
        {
            if (App.PlayerProfile != null)
            {
                Refresh(App.PlayerProfile.PlayerName);
            }
        }

        private void Refresh(string playerNick)
        {
            SetText(playerNick);
        }
    }
}
