/*
 * Signal with the changed config and the price paid. The price is null when the level was forced
 * or reset without payment.
 */
namespace FenteRa.Upgrades.Signals
{
    using FenteRa.Upgrades.Api;

    public struct ItemUpgradedSignal
    {
        public IUpgradeConfig upgradeConfig; 
        public Currencies.Currency price;
        
        public ItemUpgradedSignal(IUpgradeConfig upgradeConfig, Currencies.Currency price)
        {
            this.upgradeConfig = upgradeConfig;
            this.price = price;
        }
    }
}
