using System.Collections.Generic;
using Game.Items.Upgrades;
using UnityEngine;

namespace HUB.Scripts.Garage
{
    /// <summary>
    /// The tiers in the order of the garage scroll snap pages, one tier a page.
    /// </summary>
    public class GarageObjects : MonoBehaviour
    {
        [SerializeField] private List<TierUpgradeConfig> tiers = new List<TierUpgradeConfig>();

        /// <summary>
        /// -1 when no page holds the tier.
        /// </summary>
        public int IndexOf(string upgradeId)
        {
            return tiers.FindIndex(t => t.UpgradeID == upgradeId);
        }

        public TierUpgradeConfig GetAtIndex(int index)
        {
            return tiers[index];
        }
    }
}
