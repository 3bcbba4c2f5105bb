/*
 * Shows one companion's upgrade state: title, icon, level grid, price, and either an upgrade or a
 * blocked button. While enabled it listens to the global upgrade events and refreshes only for its
 * own config, compared by reference. Start binds the upgrade button before the first refresh.
 */
using Game.Companions.Config;
using FenteRa.Api;
using FenteRa.Upgrades.Api;
using HUB.Scripts.Buttons;
using HUB.Scripts.UIEffects;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Widgets {
    public class UICompanionUpgradeSlot : MonoBehaviour {
        [SerializeField] private Image icon;
        [SerializeField] private UpgradeButton btnUpgrade;
        [SerializeField] private TextMeshProUGUI txtHeaderLabel;
        [SerializeField] private TextMeshProUGUI txtPrice;
        [SerializeField] private GridLevelTogglesWidget gridLevelTogglesWidget;
        [SerializeField] private CompanionItemConfig config;
        [SerializeField] private GameObject btnBlocked;
        
        [SerializeField] private string priceFormat;

        private void OnEnable() {
            MApi.Upgrades.OnItemUpgrade += OnItemUpgraded;
            MApi.Upgrades.OnItemAmountChanged += OnItemAmountChanged;
        }

        private void OnDisable() {
            MApi.Upgrades.OnItemUpgrade -= OnItemUpgraded;
            MApi.Upgrades.OnItemAmountChanged -= OnItemAmountChanged;
        }

        private void OnItemAmountChanged(IUpgradeConfig upgradeConfig) {
            if (upgradeConfig != config) {
                return;
            }
            
            Refresh();
        }

        private void OnItemUpgraded(IUpgradeConfig upgradeConfig) {
            if (upgradeConfig != config) {
                return;
            }

            // global:: selects the root Core namespace, since Core inside this namespace could
            // resolve to Game.Core. The amount reported is the price of level CurrentLevel + 1 as
            // read when the event is handled.
            global::Core.Analytics.CompanionSoftCurrencyUpgrade(upgradeConfig.UpgradeID, upgradeConfig.GetPrice(upgradeConfig.CurrentLevel + 1).amount);
            Refresh();
        }

        private void Start() {
            btnUpgrade.SetUp(config);
            Refresh();
        }

        private void Refresh() {
            // With no config assigned, the slot keeps whatever the prefab shows.
            if (config == null) {
                return;
            }

            SetupHeader();
            SetupIcon();
            SetupUpgradeIndicator();
            SetupButtons();
            SetupPrice();
        }

        private void SetupPrice() {
            // priceFormat receives the price, already shortened by BigNumbersHelper, as its first
            // argument.
            txtPrice.text = string.Format(priceFormat, BigNumbersHelper.GetConvertedNumber(config.GetUpgradePrice().amount));
        }

        private void SetupButtons() {
            // Exactly one of the upgrade and blocked buttons is visible.
            var canBeUpgraded = config.CanBeUpgraded();
            btnBlocked.SetActive(!canBeUpgraded);
            btnUpgrade.gameObject.SetActive(canBeUpgraded);
        }

        private void SetupHeader() {
            txtHeaderLabel.text = config.title;
        }

        private void SetupIcon() {
            icon.sprite = config.icon;
        }

        private void SetupUpgradeIndicator() {
            // Levels are shown one-based: CurrentLevel 0 displays as 1.
            var currentLevel = config.CurrentLevel + 1;
            gridLevelTogglesWidget.Set(currentLevel, config.Amount, config.maxAmount, config.levelFactor);
        }
    }
}
