/*
 * Closes this popup and scrolls the main menu to its shop page.
 */
using HUB.Scripts.Panels.MainMenu;
using Shared.WindowSystem;
using UnityEngine;

namespace HUB.Scripts.Popups
{
    public class NotEnoughCurrencyPopup : UIElement
    {
        public void GoToShop()
        {
            Deactivate();

            MainMenuPanel mainMenu = FindObjectOfType<MainMenuPanel>();
            // With no main menu in the scene the popup only closes.
            if (mainMenu == null)
            {
                return;
            }

            mainMenu.ScrollTo(MainMenuPanel.SubPanelType.Shop);
        }
    }
}
