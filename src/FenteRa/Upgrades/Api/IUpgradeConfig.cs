using FenteRa.Currencies;

namespace FenteRa.Upgrades.Api
{
    public interface IUpgradeConfig
    {
        string UpgradeID { get; }
        bool StartsUnlocked { get; }
        int MaxLevel { get; }
        int CurrentLevel { get; }
        Item GetNextUpgrade();
        Currency GetUpgradePrice();
        /// <summary>
        /// GetPrice takes an explicit level; GetUpgradePrice takes none.
        /// </summary>
        Currency GetPrice(int level);
    }
}
