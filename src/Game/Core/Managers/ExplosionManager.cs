/*
 * Applies area effects to tracked objects. HitAgentsInRangeInTime starts a coroutine that, after a
 * delay, hits living agents inside a radius in distance order as that radius grows over time.
 * WipeScreen kills non-friendly enemies other than bosses, every obstacle, non-friendly
 * projectiles and the portal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Game.Agents;
using Game.Configs;
using Game.Environment.ShootingManagement;
using Game.Obstacles;
using Game.Shooting.Projectile;
using Game.Utils;
using SELNOMEX.Utils;
using UnityEngine;

namespace Game.Core.Managers
{
    public static class ExplosionManager
    {
        public static void HitAgentsInRangeInTime(List<AiAgent> aiAgents, Vector3 center, ExplosionData explosionData)
        {
            CoroutineManager.StartCoroutine(EnumerateTrackObjectsToDoAction(aiAgents, center, explosionData.range,
                explosionData.explosionTime, a =>
                {
                    // Damage comes from the explosion data, and no killer id is passed, so
                    // explosion kills carry an empty id.
                    a.Health?.Hit(explosionData.damage, "");
                } ));
        }
        
        public static void WipeScreen(Portal portal, List<AiAgent> aiAgents, List<ObstacleBase> obstacles, List<ProjectileBase> projectiles)
        {
            // The loop iterates a ToList copy so it is not disturbed if killing an enemy changes
            // the source list.
            foreach (AiAgent enemy in aiAgents.ToList())
            {
                // Destroyed Unity objects compare equal to null, so stale entries are skipped.
                if (enemy == null)
                {
                    continue;
                }

                // Bosses survive a wipe.
                if (enemy.GetComponent<BossAgent>() != null)
                {
                    continue;
                }

                if (enemy.TeamId != Team.Friend)
                {
                    enemy.Kill();
                }
            }
            
            foreach (ObstacleBase obstacle in obstacles.ToList())
            {
                if (obstacle == null)
                {
                    continue;
                }
                
                obstacle.Kill();
            }

            foreach (ProjectileBase projectile in projectiles.ToList())
            {
                if (projectile == null)
                {
                    continue;
                }
                
                if (projectile.TeamId != Team.Friend)
                {
                    projectile.Kill();
                }
            }

            // wiping the screen destroys everything including the portal
            if (portal != null)
            {
                portal.Kill();
            }
        }

        
        
        /// <summary>
        /// Targets are chosen once, after the time.min delay, so only objects that are alive and
        /// within range at that moment are ever affected. Each target is then acted on when the
        /// growing radius passes its distance. The radius is Lerp(0, range, t), where t runs from 0
        /// to 1 between time.min and time.max.
        /// </summary>
        public static IEnumerator EnumerateTrackObjectsToDoAction<T>(List<T> trackObjs, Vector3 center, float range, MinMaxRange.MinMaxFloat time, Action<T> actionToDo) where T : TrackObject
        {
            yield return new WaitForSeconds(time.min);

            var aiEnemies = trackObjs.Where(el => MathfUtils.IsInRange(el.transform.position, center, range) && el.IsAlive).ToList();
            // Objects are grouped by exact distance so that equal-distance objects are acted on
            // together; the list holds each distinct distance once.
            Dictionary<float, List<TrackObject>> distances = new Dictionary<float, List<TrackObject>>();
            List<float> dinstanceDeterminer = new List<float>();
            foreach (var el in aiEnemies)
            {
                var distance = Vector3.Distance(el.transform.position, center);
                if (!distances.ContainsKey(distance))
                {
                    distances.Add(distance, new List<TrackObject>(){el});
                    dinstanceDeterminer.Add(distance);
                }
                else
                {
                    distances.TryGetValue(distance, out var enemies);
                    enemies?.Add( el );
                }
            }

            // Sorting ascending makes the nearest remaining distance the first element.
            dinstanceDeterminer.Sort();

            // currTime starts at time.min, as that much has passed in the initial wait, so the
            // radius grows from zero now and reaches range at time.max.
            float currTime = time.min;
            
            while (dinstanceDeterminer.Any())
            {
                var val = dinstanceDeterminer.FirstOrDefault();
                // For example, with range 4 and time 0.5 to 1.5, 0.5 s after the start delay the
                // radius is 2: an object at distance 1.8 is hit, while one at 2.5 waits. Only one
                // distance group is handled per frame, so a cluster of groups trails the radius by
                // a frame each.
                if (val < Mathf.Lerp(0, range, (currTime - time.min) / (time.max - time.min)))
                {
                    distances.TryGetValue(val, out var enemies);
                    dinstanceDeterminer.Remove(val);
                    if (enemies != null)
                    {
                        foreach (var el in enemies)
                        {
                            actionToDo?.Invoke(el as T);
                        }
                    }
                }
                // This uses scaled delta time, so slow motion also slows the expanding radius.
                currTime += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
        }
    }
}
