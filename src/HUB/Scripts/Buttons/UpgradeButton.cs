using System;
using FenteRa.Api;
using FenteRa.Upgrades.Api;
using Shared.WindowSystem;

namespace HUB.Scripts.Buttons
{
    /// <summary>
    /// Upgrades its config on click. A failure for lack of currency is reported by the upgrades
    /// model through ItemUnaffordableSignal, which opens the not-enough-currency popup. At max
    /// level, where the widget shows "MAX", a click does nothing.
    /// </summary>
    public class UpgradeButton : ButtonComponent
    {
        public event Action<IUpgradeConfig> OnUpgradeSuccess;

        private IUpgradeConfig config;

        private void Awake()
        {
            Button.onClick.AddListener(TryUpgrade);
        }

        private void OnDestroy()
        {
            Button.onClick.RemoveListener(TryUpgrade);
        }

        public void SetUp(IUpgradeConfig upgradeConfig)
        {
            config = upgradeConfig;
        }

        private void TryUpgrade()
        {
            if (config != null && config.CurrentLevel < config.MaxLevel && MApi.Upgrades.TryUpgrade(config.UpgradeID))
            {
                OnUpgradeSuccess?.Invoke(config);
            }
        }
    }
}
