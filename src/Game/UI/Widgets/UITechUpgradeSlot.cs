/*
 * Shows one boost upgrade's name, icon, level and price. It refreshes when its own upgrade button
 * reports a success for this config.
 */
using Game.Boosts;
using FenteRa.Api;
using FenteRa.Upgrades.Api;
using HUB.Scripts.Buttons;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Widgets {
    public class UITechUpgradeSlot : MonoBehaviour {
        [SerializeField] private Image icon;
        [SerializeField] private UpgradeButton btnUpgrade;
        [SerializeField] private TextMeshProUGUI txtUpgradeLevel;
        [SerializeField] private TextMeshProUGUI txtUpgradeButton;
        [SerializeField] private TextMeshProUGUI txtHeaderLabel;
        [SerializeField] private BoostUpgradeConfig config;

        private void OnEnable() {
            btnUpgrade.OnUpgradeSuccess += OnItemUpgraded;
        }

        private void OnDisable() {
            btnUpgrade.OnUpgradeSuccess -= OnItemUpgraded;
        }

        private void OnItemUpgraded(IUpgradeConfig upgradeConfig) {
            if (upgradeConfig != config) {
                return;
            }
            
            Refresh();
        }

        private void Start() {
            // Without a config, the button is never set up and no refresh runs.
            if (config == null) {
                return;
            }

            btnUpgrade.SetUp(config);
            Refresh();
        }

        private void Refresh() {
            SetupHeader();
            SetupIcon();
            SetupUpgradeText();
            SetupUpgradeButton();
        }

        private void SetupHeader() {
            // The raw UpgradeID is shown as the header.
            txtHeaderLabel.text = config.UpgradeID;
        }

        private void SetupIcon() {
            icon.sprite = config.Icon;
        }

        private void SetupUpgradeText() {
            // One-based level out of the total: CurrentLevel 2 with MaxLevel 4 shows 3/5.
            txtUpgradeLevel.text = $"{config.CurrentLevel + 1}/{config.MaxLevel + 1}";
        }

        private void SetupUpgradeButton() {
            if (config.IsOnMaxLevel) {
                txtUpgradeButton.text = "MAX";
                return;
            }

            // <sprite=0> is a TextMeshPro tag that draws the first sprite of the text's sprite
            // asset before the shortened price.
            txtUpgradeButton.text = $"<sprite=0> {BigNumbersHelper.GetConvertedNumber(config.GetUpgradePrice().amount)}";
        }
    }
}
