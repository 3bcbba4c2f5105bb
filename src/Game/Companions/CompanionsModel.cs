using System.Collections.Generic;
using System.Linq;
using FenteRa.Api;
using Game.Companions.Config;
using UnityEngine;

namespace Game.Companions
{
    /// <summary>
    /// The companions the player has unlocked, refreshed at the start of each run.
    /// </summary>
    public class CompanionsModel
    {
        public List<CompanionItemConfig> UnlockedCompanions { get; private set; }

        public CompanionsModel()
        {
            RefreshUnlockedCompanions();
        }

        public void RefreshUnlockedCompanions()
        {
            UnlockedCompanions = MApi.Upgrades.GetConfigs<CompanionItemConfig>().Where(x => x.IsUnlocked).ToList();
        }

        /// <summary>
        /// A random unlocked companion, or null when there is none.
        /// </summary>
        public CompanionItemConfig GetGameplayAvailableCompanion() =>
            UnlockedCompanions.Count == 0 ? null : UnlockedCompanions[Random.Range(0, UnlockedCompanions.Count)];
    }
}
