/*
 * The player's agent is always on the Friend team and moves by InputMovement. It redoes its health
 * setup using the armor multiplier of the current tier upgrade. While it is enabled it listens for
 * boost ends and wipes the screen when Nitro ends. Its death raises OnPlayerDied, deactivates all
 * boosts and sends the death count to analytics.
 */
using System;
using Game.Boosts;
using Game.Configs;
using Game.Core;
using Game.Movement;
using UnityEngine;
using UnityEngine.Events;

namespace Game.Agents.Player
{
    public class PlayerAgent : Agent
    {
        public static UnityAction<PlayerAgent> OnPlayerDied;

        public override Team TeamId => Team.Friend;


        protected override void OnEnable()
        {
            base.OnEnable();
            BoostManager.OnBoostDeactivated += OnBoostDeactivated;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            BoostManager.OnBoostDeactivated -= OnBoostDeactivated;
        }

        public override void SetConfig(TrackObjectConfig cfg)
        {
            // base.SetConfig already set up health with multiplier 1; the Setup below replaces
            // that with the armor value.
            base.SetConfig(cfg);
            var armor = global::Core.Application.App.TierUpgrade.CurrentLevelItem.armorItem.CurrentLevelItem.armorMultiplier;
            Health.Setup(Config.health, armor);
        }
        
        private void OnBoostDeactivated(BoostType boostType, BoostItem boostItem)
        {
            if (boostType == BoostType.Nitro)
            {
                GameplayCore.ObjectManager.WipeScreen();
            }
        }

        protected override void OnCollisionEnter2D(Collision2D other)
        {
            GameplayCore.CollisionManager.OnPlayerCollision(this, other);
        }

        protected override Type GetMovementType()
        {
            return typeof(InputMovement);
        }

        protected override void Die()
        {
            base.Die();
            OnPlayerDied.Invoke(this);
            GameplayCore.Boosts.DeactivateAll();

            // The count is raised before the analytics call, so the first death reports 1.
            GameplayCore.Session.PlayerDeathCount++;
            global::Core.Analytics.PlayerDeath(GameplayCore.Session.PlayerDeathCount,
                global::Core.AnalyticsUtils.GetAnalyticsScoreData(GameplayCore.ScoreManager),
                Health.LastDamageProviderId);
        }
    }
}
