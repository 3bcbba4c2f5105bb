/*
 * Base for obstacles. By default it stays still and reports every collision to the gameplay
 * collision manager. Each time its lane changes, it fires one LaneInDangerCommand for each warning
 * prefab listed in its ObstacleConfig. Subclasses only swap the movement type.
 */
using System;
using Game.Agents;
using Game.Configs;
using Game.Core;
using Game.Movement;
using Game.Obstacles.Commands;
using Game.ObjectManagement;
using Game.Obstacles.Indicators;
using Game.Utils.Commands;
using UnityEngine;

namespace Game.Obstacles
{
    public class ObstacleBase : Agents.TrackObject
    {
        /// <summary>
        /// "as" yields null when the config is not an ObstacleConfig, and any member read through
        /// Config then throws NullReferenceException.
        /// </summary>
        protected ObstacleConfig Config => config as ObstacleConfig;

        private void ShowWarning()
        {
            var warnings = Config.warningIndicators;

            foreach (var warning in warnings)
            {
                // Empty slots in the list are skipped, so a partly filled warning list still
                // works.
                if(warning == null) continue;
                CommandManager.Fire(new LaneInDangerCommand(warning, this));
            }
        }

        protected override Type GetMovementType()
        {
            return typeof(StaticMovement);
        }

        protected override void OnCollisionEnter2D(Collision2D other)
        {
            GameplayCore.CollisionManager.OnObstacleCollision(this, other);
        }

        protected override void OnLaneChangedHandler(int laneId)
        {
            ShowWarning();
        }

        public bool ShouldExplode()
        {
            return Config.shouldExplode;
        }
    }
}
