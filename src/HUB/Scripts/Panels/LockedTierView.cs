/*
 * Fills the view for a tier that is not unlocked yet. It shows either a buy button with the price
 * or an info label, depending on whether the current level item can be upgraded. It also wires the
 * caller's callback to a successful purchase.
 */
using Core;
using Core.Application;
using Game.Items.Api;
using Game.Items.Upgrades;
using FenteRa.Api;
using HUB.Scripts.Buttons;
using HUB.Scripts.Widgets.SpriteTexts;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace HUB.Scripts.Panels
{
    public class LockedTierView : MonoBehaviour
    {
        [SerializeField] private UpgradeButton buyTierButton;
        [SerializeField] private CurrencyTextWithSprite priceLabel;
        [SerializeField] private TextMeshProUGUI lockedItemInfoLabel;

        private System.Action<FenteRa.Upgrades.Api.IUpgradeConfig> onUpgradeSuccess;
        
        public void Set(TierUpgradeConfig tierUpgrade, UnityAction onBoughtCallback = null)
        {
            TierItem tierItem = tierUpgrade.CurrentLevelItem;
            // Exactly one of the button and the label is active after these two lines.
            bool canBuy = tierItem.CanUpgrade();
            buyTierButton.gameObject.SetActive(canBuy);
            lockedItemInfoLabel.gameObject.SetActive(!canBuy);

            if (canBuy)
            {
                buyTierButton.SetUp(tierUpgrade);
                // The handler of the previous Set call is removed first, so only the latest
                // callback runs.
                buyTierButton.OnUpgradeSuccess -= onUpgradeSuccess;
                // The lambda ignores the config it receives and only runs the callback captured
                // from this Set call, which may be null.
                onUpgradeSuccess = cfg =>
                {
                    onBoughtCallback?.Invoke();
                };
                buyTierButton.OnUpgradeSuccess += onUpgradeSuccess;
                
                // The price's currency id is mapped to a currency type, which sets the sprite; its
                // amount becomes the text.
                priceLabel.SetCurrencySpriteType(App.Economy.GetCurrencyTypeById(tierUpgrade.GetUpgradePrice().id));
                priceLabel.SetTextValue(tierUpgrade.GetUpgradePrice().amount);
            }
            else if (tierItem.levelToUpgrade > MApi.Leveling.GetCurrentLevel())
            {
                lockedItemInfoLabel.text = string.Format("Reach Level <color=yellow> {0} </color> to Unlock", tierItem.levelToUpgrade);
            }
            else
            {
                // A tier that cannot be bought even though the level is reached gets an empty
                // label.
                lockedItemInfoLabel.text = "";
            }
        }
    }
}
