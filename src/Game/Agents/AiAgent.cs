/*
 * Enemy agent whose death adds its config points to the score and floats a "+N" text showing the
 * points the score manager reports back. Its movement type comes from config, and its collisions
 * go to the collision manager.
 */
using System;
using Core.Application;
using Core.Sound;
using Game.Boosts;
using Game.Core;
using Game.Movement.Implementation;
using Game.Utils;
using Game.Utils.Commands;
using UnityEngine;
using PlayerAgent = Game.Agents.Player.PlayerAgent;

namespace Game.Agents
{
    public class AiAgent : Agent
    {
        protected override void Die()
        {
            base.Die();

            GameplayCore.ScoreManager.AddEnemiesScore(Config.points, out var resultPoints);
            GameplayCore.EffectsController.SpawnFloatingTextEffect("+" + resultPoints, transform.position);
        }

        protected override Type GetMovementType()
        {
            return Config.movementData.movementType.Type;
        }

        protected override void OnCollisionEnter2D(Collision2D other)
        {
            GameplayCore.CollisionManager.OnAiEnemyCollision(this, other);
        }
    }
}
