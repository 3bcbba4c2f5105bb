/*
 * Track object that carries damage and a team, and hands every 2D collision it receives to the
 * gameplay collision manager.
 */
using Game.Agents;
using Game.Core;
using UnityEngine;

namespace Game.Shooting.Projectile
{
    public abstract class ProjectileBase : TrackObject
    {
        private float damage;
        public float Damage => damage;

        /// <summary>
        /// This is the only place the damage value can be changed, and it always sets the team at
        /// the same time.
        /// </summary>
        public void Set(float damage, Team teamID)
        {
            this.damage = damage;
            TeamId = teamID;
        }
        
        protected override void OnCollisionEnter2D(Collision2D other)
        {
            GameplayCore.CollisionManager.OnProjectileCollision(this, other);
        }
    }
}
