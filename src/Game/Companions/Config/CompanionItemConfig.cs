using FenteRa.Upgrades.Api;
using UnityEngine;

namespace Game.Companions.Config
{
    /// <summary>
    /// A companion: its amount counts the cards collected, and every levelFactor cards open one
    /// more level to buy.
    /// </summary>
    [CreateAssetMenu(fileName = "CompanionItemConfig", menuName = "Companions/CompanionItemConfig")]
    public class CompanionItemConfig : UpgradeConfig<Item>
    {
        public string title;
        public Sprite icon;
        public int levelFactor = 1;
        public int maxAmount;

        /// <summary>
        /// The next level needs (level + 2) * levelFactor cards, level being zero-based.
        /// </summary>
        public bool CanBeUpgraded() => !IsOnMaxLevel && Amount >= (CurrentLevel + 2) * levelFactor;
    }
}
