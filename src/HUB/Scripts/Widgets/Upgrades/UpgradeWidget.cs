/*
 * Shows one upgrade's level, price and currency icon beside its upgrade button. SetUpgradeTemplate
 * gives the config to the button and draws it. After each successful upgrade, the button's event
 * redraws the widget from the config it passes.
 */
using FenteRa.Upgrades.Api;
using HUB.Scripts.Buttons;
using Shared.CurrencyTranslation;
using Shared.Helpers.IconManager;
using TMPro;
using UnityEngine;

namespace HUB.Scripts.Widgets.Upgrades
{
    public class UpgradeWidget : MonoBehaviour
    {
        [SerializeField] private LevelsWidget levelsWidget;
        [SerializeField] private UpgradeButton upgradeButton;
        [SerializeField] private TextMeshProUGUI upgradePriceLabel;
        [SerializeField] private SpriteSetter currencyIcon;

        private void Awake()
        {
            upgradeButton.OnUpgradeSuccess += Refresh;
        }

        private void OnDestroy()
        {
            upgradeButton.OnUpgradeSuccess -= Refresh;
        }

        public void SetUpgradeTemplate(IUpgradeConfig config)
        {
            upgradeButton.SetUp(config);
            Refresh(config);
        }

        private void Refresh(IUpgradeConfig config)
        {
            // At the max level the label reads MAX and the icon is set from an empty id. Below it,
            // the price and icon come from GetUpgradePrice.
            var isMaxLevel = config.CurrentLevel == config.MaxLevel;
            
            var currency = isMaxLevel ? string.Empty : config.GetUpgradePrice().id;
            upgradePriceLabel.text = isMaxLevel ? "MAX" : BigNumbersHelper.GetConvertedNumber(config.GetUpgradePrice().amount);
            // Levels are shown one-based, so level 0 of max 4 reads 1/5.
            levelsWidget.Set(config.CurrentLevel + 1, config.MaxLevel + 1);
            currencyIcon.Set(currency);
        }
    }
}
