/*
 * Command that heals the player, scaling the base amount by the current level of the Health boost
 * upgrade when executed.
 */
using DG.Tweening;
using Game.Boosts;
using Game.Utils.Commands;
using Game.Core;
using FenteRa.Api;
using UnityEngine;

namespace Game.Pickups.Commands
{
    public struct HealthPickupCommand : ICommand
    {
        private readonly float healthToAdd;

        public HealthPickupCommand(float healthToAdd)
        {
            this.healthToAdd = healthToAdd;
        }
        
        public void Execute()
        {
            // The bonus acts as a multiplier. For example, a base of 20 with a level value of 1.5
            // adds 30 health.
            var healthBonus = MApi.Upgrades.GetConfig<BoostUpgradeConfig>(BoostType.Health.ToString()).CurrentLevelItem.Value;
            var addition = healthToAdd * healthBonus;
            // Without a player agent the command does nothing, although the upgrade lookup above
            // has already run.
            if (GameplayCore.ObjectManager.PlayerAgent == null)
            {
                return;
            }
            GameplayCore.ObjectManager.PlayerAgent.Health.Add(addition);
        }
    }
}
