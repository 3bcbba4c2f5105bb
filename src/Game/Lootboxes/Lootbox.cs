using System;
using System.Collections.Generic;
using System.Linq;
using Core.Application;
using FenteRa.Api;
using FenteRa.Currencies;
using Game.Companions.Config;
using Game.Lootboxes.Rewards;
using UnityEngine;

namespace Game.Lootboxes
{
    /// <summary>
    /// A paid box that gives a card of a random companion that can still take cards.
    /// </summary>
    [CreateAssetMenu(fileName = "Lootbox", menuName = "Hub/Config/Lootbox")]
    public class Lootbox : ScriptableObject
    {
        [SerializeField] private Currency price;
        [SerializeField] private List<CompanionItemConfig> companions = new List<CompanionItemConfig>();

        public event Action<Reward> onLootboxOpened;

        public Currency Price => price;

        public bool HasActiveRewards() => companions.Any(c => c.Amount < c.maxAmount);

        /// <summary>
        /// Does nothing when no companion can take cards or the price cannot be paid.
        /// </summary>
        public void Open()
        {
            var active = companions.Where(c => c.Amount < c.maxAmount).ToList();
            if (active.Count == 0 || !MApi.Economy.TryRemoveCurrency(price.id, price.amount))
            {
                return;
            }

            var companion = active[UnityEngine.Random.Range(0, active.Count)];
            MApi.Upgrades.AddAmount(companion.UpgradeID, 1);
            App.PlayerProfile.LootboxOpenedCount++;
            global::Core.Analytics.CompanionLootboxDrawn(companion.title, companion.CurrentLevel);
            onLootboxOpened?.Invoke(new CompanionReward(companion));
        }
    }
}
