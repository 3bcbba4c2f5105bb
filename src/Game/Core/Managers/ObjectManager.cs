/*
 * Keeps a registry of live gameplay objects, updated by Register and Unregister calls that sort
 * each TrackObject by its runtime type. Enemies, projectiles, obstacles and pickups go into lists,
 * while the player, boss, portal and ending portal each occupy a single slot. The lists feed
 * explosion hits and screen wipes, and supply the counts the end-of-world check waits on.
 */
using System;
using Game.Agents;
using Game.Agents.Player;
using Game.Configs;
using Game.Obstacles;
using Game.Pickups;
using Game.Shooting.Projectile;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Game.Core.Managers
{
    public class ObjectManager : MonoBehaviour
    {
        private List<AiAgent> aiAgents = new List<AiAgent>();

        private List<ProjectileBase> projectiles = new List<ProjectileBase>();

        private List<ObstacleBase> obstacles = new List<ObstacleBase>();

        private List<Pickup> pickups = new List<Pickup>();

        private PlayerAgent playerAgent;
        public PlayerAgent PlayerAgent => playerAgent;

        public BossAgent Boss { get; private set; }
        public Portal Portal { get; private set; }
        
        public EndingPortal EndingPortal { get; private set; }
        
        
        public void Awake()
        {
            Debug.Log($"[ObjectManager] Initialized...");
        }

        /// <summary>
        /// Type checks run in order and the first match wins, so a component matching several types
        /// is filed under the earliest one, for example BossAgent before AiAgent.
        /// </summary>
        public void Register<T>(T component) where T : TrackObject
        {
            if (component is PlayerAgent player)
            {
                // Single slots are overwritten: registering a second player replaces the first
                // without notice.
                playerAgent = player;
                return;
            }

            if (component is BossAgent boss)
            {
                Boss = boss;
                return;
            }

            if (component is AiAgent ai)
            {
                // The lists do not reject duplicates; registering an object twice adds two
                // entries, and each Remove drops only one of them.
                aiAgents.Add(ai);
                return;
            }

            if (component is ProjectileBase projectile)
            {
                projectiles.Add(projectile);
                return;
            }

            if (component is ObstacleBase obstacle)
            {
                obstacles.Add(obstacle);
                return;
            }

            if (component is Pickup pickup)
            {
                pickups.Add(pickup);
                return;
            }
            
            if (component is Portal portal)
            {
                Portal = portal;
                return;
            }

            if (component is EndingPortal endingPortal)
            {
                EndingPortal = endingPortal;
                return;
            }

            // A component of any other type is only logged, not stored.
            PrintError(component);
        }
        
        public void Unregister<T>(T component) where T : TrackObject
        {
            if (component is PlayerAgent )
            {
                // The slot is cleared whatever instance is unregistering, so an old player
                // unregistering after a new one registered empties the slot.
                playerAgent = null;
                return;
            }
            
            if ( component is BossAgent)
            {
                Boss = null;
                return;
            }

            if (component is AiAgent ai)
            {
                aiAgents.Remove(ai);
                return;
            }
            
            if (component is ProjectileBase projectileBase)
            {
                projectiles.Remove(projectileBase);
                return;
            }
            
            if (component is ObstacleBase obstacleBase)
            {
                obstacles.Remove(obstacleBase);
                return;
            }
            
            if (component is Pickup pickupBase)
            {
                pickups.Remove(pickupBase);
                return;
            }
            
            if (component is Portal )
            {
                Portal = null;
                return;
            }

            if (component is EndingPortal)
            {
                EndingPortal = null;
                return;
            }

            PrintError(component);
        }

        private void PrintError<T>(T component)
        {
            Debug.LogErrorFormat("[ObjectManager] Missing type: {0}", component.GetType());
        }

        public void HitAgentsInRange(Vector3 center, ExplosionData explosionData)
        {
            ExplosionManager.HitAgentsInRangeInTime(aiAgents, center, explosionData);
        }
        
        public void WipeScreen()
        {
            ExplosionManager.WipeScreen(Portal, aiAgents, obstacles, projectiles);
            // Pending spawns in the spawn strategy's queue are cleared along with the on-screen
            // objects.
            GameplayCore.SpawnStrategy.ClearQueue();
        }
        
        public System.Collections.Generic.List<AiAgent> GetAiAgents()
        {
            // Returns the live list rather than a copy, so a caller's changes alter the registry.
            return aiAgents;
        }
        
        /// <summary>
        /// The end-of-world check waits for this to reach zero.
        /// </summary>
        public int GetPickupsCount => pickups.Count;
        /// <summary>
        /// Only enemy-team projectiles are counted, so friendly shots do not hold up the
        /// end-of-world wait.
        /// </summary>
        public int GetEnemyProjectilesCount => projectiles.Count(x => x.TeamId == Team.Enemy);
    }
}
