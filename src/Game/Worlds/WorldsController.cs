using System;
using Core.Application;
using UnityEngine;

namespace Game.Worlds
{
    /// <summary>
    /// The world being played is the worlds config's upgrade level, kept in the upgrades save.
    /// Finishing a world unlocks the next one; the profile's LastWorldLevel stays on the finished
    /// world until the hub claims its rewards.
    /// </summary>
    public class WorldsController : MonoBehaviour
    {
        [SerializeField] private WorldsConfig config;

        public int CurrentLevel => config.CurrentLevel;
        public WorldItem CurrentWorld => config.CurrentLevelItem;
        public bool CanBeCompleted => CurrentLevel > App.PlayerProfile.LastWorldLevel;
        public bool IsAnyCompleted => CurrentLevel > 0;

        /// <summary>
        /// The level is clamped, so the last world stays the current one once finished.
        /// </summary>
        public void FinishWorld()
        {
            config.ForceUpgrade(CurrentLevel + 1);
        }

        public void ClaimRewards(Action onDone)
        {
            config.GetItem(App.PlayerProfile.LastWorldLevel).Rewards.ForEach(r => r.Claim());
            App.PlayerProfile.LastWorldLevel++;
            onDone();
        }
    }
}
