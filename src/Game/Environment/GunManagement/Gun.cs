/*
 * Fires bursts of projectiles from this object's position along its up axis, limited by a
 * cooldown, and announces each shot through an event and a sound. A weapons system configures it,
 * and Set and SetSpawner must be called before Fire, which reads gunData and spawns through the
 * spawner. Damage is split evenly across the burst and scales with total score through a config
 * curve, except during boss spawns.
 */
using System;
using Core.Application;
using Game.Agents;
using Game.Configs;
using Game.Core;
using Game.Environment.Signals;
using Game.ObjectManagement.Api;
using Game.Shooting.Config;
using Game.Shooting.Projectile;
using UnityEngine;

namespace Game.Environment.GunManagement
{
    public class Gun : MonoBehaviour
    {
        [SerializeField] private ProjectileConfig projectileConfig;

        public event Action<Gun> OnGunFired;

        public ProjectileConfig ProjectileConfig
        {
            get => projectileConfig;
            set => projectileConfig = value;
        }

        public GunPointType PointType => gunData.pointType;
        public float InitialDelay => gunData.initialShootingDelay;
        public float FireRate { get; set; }
        public int BurstCount { get; set; } = 1;
        public float BurstOffset { get; set; }
        public float ShootingAngleSpread { get; set; } = 3f;
        public float GunDamageModifer { get; set; } = 1f;
        public Team TeamId { get; set; }

        private ISpawner spawner;
        private GunData gunData;
        private float lastFiredTime;
        /// <summary>
        /// The comparison is strict: with FireRate 0.2 and a shot at t=1.0, the next shot is
        /// allowed only once Time.time exceeds 1.2. FireRate is a minimum interval in seconds.
        /// </summary>
        private bool CanFire => Time.time - lastFiredTime > FireRate;

        public void Set(GunData gunData)
        {
            this.gunData = gunData;
        }

        public void Fire()
        {
            if (!CanFire)
            {
                return;
            }

            lastFiredTime = Time.time;

            for (int i = 0; i < BurstCount; i++)
            {
                // One random angle per projectile drives both a small sideways shift and the
                // rotation of its direction.
                var shootingOffset = UnityEngine.Random.Range(-ShootingAngleSpread, ShootingAngleSpread);
                var projectile = spawner.SpawnTrackObject<ProjectileBase>(
                    ProjectileConfig, GetProjectilePosition(i) + GetMinorShootingOffset(shootingOffset), 
                    GetMinorRotationOffset(shootingOffset) * transform.up
                );

                // Each projectile gets an equal share of the damage: a damage of 10 with
                // BurstCount 2 gives 5 each.
                projectile.Set(GetScaledDamage() / BurstCount, TeamId);
            }

            OnGunFired?.Invoke(this);
            App.Sound.PlaySound(global::Core.Sound.SoundType.Shoot);
        }

        public void SetSpawner(ISpawner spawner)
        {
            this.spawner = spawner;
        }

        private float GetScaledDamage()
        {
            var scoreManager = GameplayCore.ScoreManager;
            var totalScore = scoreManager.TotalScore;

            if (GameplayCore.SpawnStrategy.IsBossSpawn)
                return gunData.damage;
            
            // Score over effectiveRange is the curve input: a score of 500 with a range of 1000
            // evaluates the curve at 0.5. The boss branch above ignores both the curve and
            // GunDamageModifer.
            var progress = totalScore / (float)gunData.effectiveRange;
            return App.GameConfig.DamageScale.Evaluate(progress) * GunDamageModifer;
        }

        /// <summary>
        /// The angle is divided by 10 and clamped to ±0.05 units: 0.4 degrees gives 0.04, while 3
        /// degrees clamps to 0.05.
        /// </summary>
        private Vector3 GetMinorShootingOffset(float offset) => Mathf.Clamp(offset / 10f, -.05f, .05f) * Vector3.right;

        /// <summary>
        /// Rotates about the z axis, so the direction changes only within the 2D plane.
        /// </summary>
        private Quaternion GetMinorRotationOffset(float angle) => Quaternion.AngleAxis(angle, Vector3.forward);

        //Первая ветвь для случая четного числа выстрелов (кроме 0), вторая для нечетных + 0
        private Vector3 GetProjectilePosition(int burstIdx)
        {
            // Even counts use offset 1 as: index 0 at -0.5, 1 at +0.5, 2 at -1.5, 3 at +1.5. Odd
            // counts use offset 1 as: index 0 at centre, 1 at +1, 2 at -1, 3 at +2, 4 at -2.
            var offset =  BurstCount % 2 == 0 ?
                burstIdx % 2 == 0 ? -transform.right * (BurstOffset / 2 + (burstIdx) * BurstOffset / 2) 
                    : transform.right * (BurstOffset / 2 + (burstIdx - 1) * BurstOffset / 2)
                : 
                burstIdx == 0? Vector3.zero 
                    : burstIdx % 2 == 0 ? -transform.right * (burstIdx / 2 * BurstOffset) 
                        : transform.right * ((burstIdx + 1) / 2 * BurstOffset);
            
            return transform.position + offset;
        }
    }
}
