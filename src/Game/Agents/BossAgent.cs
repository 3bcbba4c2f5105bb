/*
 * Boss enemy that shoots and always moves with BossMovement, whatever its config says. When its
 * config lists obstacle spawns, it gets an ObstacleSpawner component configured with them. Its
 * death fires OnBossDiedCommand only while the player agent exists and is alive.
 */
using System;
using Game.Agents.Commands;
using Game.Configs;
using Game.Core;
using Game.Environment;
using Game.Movement.Implementation;
using Game.Utils;
using Game.Utils.Commands;
using Shared.Utils;
using UnityEngine;

namespace Game.Agents
{
    public class BossAgent : ShootingAgent
    {
        private BossConfig Config => config as BossConfig;

        public override void SetConfig(TrackObjectConfig cfg)
        {
            base.SetConfig(cfg);
            TryConfigureObstacleSpawner();
        }

        protected override void Die()
        {
            base.Die();

            // A boss killed after the player has died, or with no player present, fires no
            // boss-died command.
            if (GameplayCore.ObjectManager.PlayerAgent != null && GameplayCore.ObjectManager.PlayerAgent.IsAlive)
            {
                CommandManager.Fire(new OnBossDiedCommand(this, Config));
            }
        }

        protected override Type GetMovementType()
        {
            return typeof(BossMovement);
        }

        private void TryConfigureObstacleSpawner()
        {
            if (Config.obstacleSpawns.IsNullOrEmpty())
            {
                return;
            }

            var spawner = gameObject.GetOrAddComponent<ObstacleSpawner>();
            spawner.SetConfig(Config.obstacleSpawns);
        }
    }
}
