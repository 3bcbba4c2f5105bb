/*
 * Routes the 2D collisions reported by the player, obstacles, projectiles and AI enemies to
 * damage, kills, pickup use and state changes. OnPlayerCollision tests the other object's
 * components in a fixed priority and acts on the first match. While a Nitro or Portal boost is
 * active the damaging branches are skipped, but pickups and portals still work. Killer ids passed
 * to health get a boss prefix during boss spawns, and team ids keep projectiles from hurting their
 * own side.
 */
using Game.Agents;
using Game.Agents.Player;
using Game.Obstacles;
using Game.Pickups;
using Game.Shooting.Projectile;
using UnityEngine;

namespace Game.Core.Managers
{
    public class CollisionManager : MonoBehaviour
    {
        private const string ROCKET_ID = "rocket";
        private const string OBSTACLE_ID = "obstacle";
        private const string ENEMY_ID = "enemy";
        private const string PROJECTILE_ID = "projectile";
        private const string BOSS_ID = "boss_";
        
        /// <summary>
        /// Set from the projectile's up vector whenever it touches any Agent, before the team
        /// check, so a same-team contact also updates it.
        /// </summary>
        public Vector3 LastHitDirection { get; private set; }
        
        public void OnPlayerCollision(PlayerAgent playerAgent, Collision2D collision2D)
        {
            var aiAgent = collision2D.transform.GetComponent<AiAgent>();

            // Either boost makes the player immune. A boosted player touching an enemy falls
            // through to the later pickup and portal checks instead of returning.
            bool shouldTakeDamage = !GameplayCore.Boosts.IsActive(Boosts.BoostType.Nitro) &&
                                    !GameplayCore.Boosts.IsActive(Boosts.BoostType.Portal);
            
            if (shouldTakeDamage && aiAgent != null)
            {
                OnPlayerWithAIAgentHit(playerAgent, aiAgent);
                return;
            }
            
            // A missile kills the player outright under the rocket id, with no team check and no
            // damage value.
            var missileProjectile = collision2D.transform.GetComponent<MissileProjectile>();
            
            if (shouldTakeDamage && missileProjectile != null)
            {
                OnPlayerWithObstacleHit(playerAgent, SetUpKillerId(ROCKET_ID));
                return;
            }
            
            var projectile = collision2D.transform.GetComponent<ProjectileBase>();
            
            if (shouldTakeDamage && projectile != null)
            {
                OnPlayerWithProjecitleHit(playerAgent, projectile);
                return;
            }

            // Obstacles kill outright; only AI agents and projectiles deal partial damage.
            ObstacleBase obstacleBase = collision2D.transform.GetComponent<ObstacleBase>();

            if (shouldTakeDamage && obstacleBase != null)
            {
                string killerId = VerifyHitProvider(obstacleBase);
                OnPlayerWithObstacleHit(playerAgent, killerId);
                return;
            }
                
            // Pickups and portals are handled whether or not a boost is active.
            var dropable = collision2D.transform.GetComponent<Pickup>();
            if (dropable != null)
            {
                OnPlayerWithPickupHit(dropable);
                return;
            }

            // portal
            if (collision2D.transform.GetComponent<Portal>() != null)
            {
                GameplayCore.GameStateController.StartPortal();
                return;
            }
            
            // Reaching the ending portal ends the run through the state controller, which fires
            // OnGameplayEnd.
            if (collision2D.transform.GetComponent<EndingPortal>() != null)
            {
                GameplayCore.GameStateController.EndGameplay();
            }
        }

        private static void OnPlayerWithPickupHit(Pickup dropable)
        {
            dropable.Use();
        }

        public void OnObstacleCollision(ObstacleBase obstacleBase, Collision2D collision2D)
        {
            PlayerAgent playerAgent = collision2D.transform.GetComponent<PlayerAgent>();
            var isNitroActive = GameplayCore.Boosts.IsActive(Boosts.BoostType.Nitro);

            if (playerAgent != null)
            {
                // A player collision destroys the obstacle only if Nitro is active or the obstacle
                // reports that it should explode; all other contacts are ignored here.
                if (isNitroActive || obstacleBase.ShouldExplode())
                {
                    obstacleBase.Kill();
                }
            }
        }

        public void OnProjectileCollision(ProjectileBase projectile, Collision2D collision2D)
        {
            Agent agent = collision2D.transform.GetComponent<Agent>();
            if (agent != null)
            {
                LastHitDirection = projectile.transform.up;
                OnProjectileWithAiAgentHit(projectile, agent);
            }
        }

        public void OnAiEnemyCollision(AiAgent agent, Collision2D collision2D)
        {
            ProjectileBase projectile = collision2D.transform.GetComponent<ProjectileBase>();
            if (projectile != null)
            {
                OnAiAgentWithProjectileHit(agent, projectile);
                return;
            }

            PlayerAgent playerAgent = collision2D.transform.GetComponent<PlayerAgent>();
            if (playerAgent != null)
            {
                OnAiAgentWithPlayerHit(agent);
            }
        }

        private string VerifyHitProvider(ObstacleBase obstacle)
        {
            // Both rocket obstacle kinds are reported as rocket kills and everything else as
            // obstacle, before the boss prefix is applied.
            var killerId = obstacle.GetComponent<RocketObstacle>() != null ||
                           obstacle.GetComponent<AimingRocketObstacle>() != null
                ? ROCKET_ID
                : OBSTACLE_ID;
            return SetUpKillerId(killerId);
        }

        private void OnPlayerWithAIAgentHit(PlayerAgent playerAgent, AiAgent aiAgent)
        {
            playerAgent.Health.Hit(aiAgent.Damage, SetUpKillerId(ENEMY_ID));
            GameplayCore.CameraShake.Shake(0.3f, 0.1f);
        }

        private void OnPlayerWithProjecitleHit(PlayerAgent playerAgent, ProjectileBase projectile)
        {
            // kind of team check
            if (projectile.TeamId != playerAgent.TeamId)
            {
                // The player's damage is recorded under the projectile id, prefixed during boss
                // spawns.
                playerAgent.Health.Hit(projectile.Damage, SetUpKillerId(PROJECTILE_ID));
            }
        }
        
        private void OnPlayerWithObstacleHit(PlayerAgent playerAgent, string obstacleId)
        {
            playerAgent.Health.Kill(obstacleId);
        }

        private void OnPlayerWithDestroyProjectileHit(PlayerAgent playerAgent)
        {
            playerAgent.Health.Kill("");
        }
        
        private void OnProjectileWithAiAgentHit(ProjectileBase projectile, Agent agent)
        {
            // kind of team check
            if (projectile.TeamId != agent.TeamId)
            {
                // Only the projectile is removed here; the agent's damage is handled by
                // OnAiEnemyCollision.
                projectile.Kill();
            }
        }

        private void OnAiAgentWithProjectileHit(AiAgent agent, ProjectileBase projectile)
        {
            // kind of team check
            if (projectile.TeamId != agent.TeamId)
            {
                // No killer id is passed. A kill is counted whenever the agent is not alive after
                // this hit.
                agent.Health.Hit(projectile.Damage, "");
                if (!agent.IsAlive)
                {
                    GameplayCore.Session.killCount ++;
                }
            }
        }

        private void OnAiAgentWithPlayerHit(AiAgent agent)
        {
            // Touching the player always kills the AI agent, with or without boosts; the player's
            // own damage is handled in OnPlayerCollision.
            agent.Health.Kill("");
        }
        
        private void OnAiAgentWithObstacleHit(AiAgent agent)
        {
            agent.Health.Kill("");
        }

        private static string SetUpKillerId(string killerId)
        {
            // For example, an obstacle hit during a boss spawn yields "boss_obstacle".
            if (GameplayCore.SpawnStrategy.IsBossSpawn)
            {
                killerId = $"{BOSS_ID}{killerId}";
            }

            return killerId;
        }
    }
}
