using FenteRa.Upgrades.Api;
using Game.Items.Api;
using UnityEngine;

namespace Game.Items.Upgrades
{
    /// <summary>
    /// A tier is locked at level -1 and bought by upgrading it to level 0.
    /// </summary>
    [CreateAssetMenu(fileName = "TierUpgradeConfig", menuName = "Items/TierUpgradeConfig")]
    public class TierUpgradeConfig : UpgradeConfig<TierItem>
    {
        public string tierName;
        public string tierSubname;
    }
}
