/*
 * Popup whose background click handler has an empty body, so a background click runs none of the
 * base handling.
 */
using Shared.WindowSystem.Popups;

namespace HUB.Scripts.Popups
{
    public class BlockingPopup : PopUp
    {
        protected override void OnBackgroundClickedHandler()
        {
        }
    }
}
