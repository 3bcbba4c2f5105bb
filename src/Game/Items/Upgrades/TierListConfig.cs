using System.Collections.Generic;
using System.Linq;
using FenteRa.Upgrades.Api;
using SELNOMEX.Utils.Configs.API;
using UnityEngine;

namespace Game.Items.Upgrades
{
    /// <summary>
    /// The tiers in garage order.
    /// </summary>
    [CreateAssetMenu(fileName = "TierListConfig", menuName = "Items/TierListConfig")]
    public class TierListConfig : AbstractConfig
    {
        public List<TierUpgradeConfig> tiers = new List<TierUpgradeConfig>();

        public int GetTierIndex(TierUpgradeConfig tier) => tiers.IndexOf(tier);

        /// <summary>
        /// The tier one of whose levels holds the given weapon or armor config, or null.
        /// </summary>
        public TierUpgradeConfig GetCorrespondingTierUpgrade(IUpgradeConfig config) =>
            tiers.FirstOrDefault(tier => tier.GetItems().Any(item =>
                new IUpgradeConfig[] { item.damageItem, item.sideDamageItem, item.armorItem }.Contains(config)));
    }
}
