/*
 * A missile that moves with a HomingMovement, set up with the target from the config's provider
 * and with the config's rotation speed.
 */
using Game.Movement.Implementation;
using Game.Shooting.Config;
using System;
using UnityEngine;

namespace Game.Shooting.Projectile
{
    public class HomingMissile : MissileProjectile
    {
        private Transform target;

        protected HomingMissileConfig Config => config as HomingMissileConfig;
        private Transform Target 
        {
            get 
            {
                // The target is fetched from the provider on first use and fetched again whenever
                // the cached transform compares equal to null. Unity's == null also matches
                // destroyed objects.
                if (target == null) 
                { 
                    target = Config.targetProvider.GetTarget();
                }
                return target; 
            }
        }

        /// <summary>
        /// Each new config reinitialises the homing movement with the current target and the new
        /// rotation speed.
        /// </summary>
        public override void SetConfig(Configs.TrackObjectConfig cfg)
        {
            base.SetConfig(cfg);
            (Movement as HomingMovement).Init(Target, Config.rotationSpeed);
        }
        protected override Type GetMovementType()
        {
            return typeof(HomingMovement);
        }
    }
}
