/*
 * Spawns a muzzle particle effect at every muzzle of each gun's matching mount and replays those
 * effects whenever that gun fires. Start reads the guns from the parent WeaponsSystem, so that
 * system must have built its guns before this Start runs. OnDestroy unsubscribes from every gun
 * that still exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Core;
using Game.Environment.ShootingManagement;
using UnityEngine;

namespace Game.Environment.GunManagement
{
    public class MuzzleFlash : MonoBehaviour
    {
        [SerializeField] private GameObject muzzlePrefab;

        private List<Gun> guns;

        /// <summary>
        /// Keyed by each gun's instance ID; each list holds that gun's effects, one per muzzle
        /// origin.
        /// </summary>
        private readonly Dictionary<int, List<ParticleSystem>> particles = new Dictionary<int, List<ParticleSystem>>();

        private void Start()
        {
            var points = GetComponentsInChildren<GunPoint>();

            guns = GetComponentInParent<WeaponsSystem>().GetGuns();

            for (var i = 0; i < guns.Count; i++)
            {
                var gun = guns[i];
                particles[gun.GetInstanceID()] = new List<ParticleSystem>();
                // First throws if no child mount has the gun's point type.
                var origins = points.First(x => x.Type == gun.PointType).MuzzleOrigins;

                foreach (var muzzleOrigin in origins)
                {
                    var particles = GameplayCore.Spawner.Spawn<ParticleSystem>(muzzlePrefab, muzzleOrigin.position);
                    particles.transform.SetParent(muzzleOrigin);
                    particles.transform.rotation = muzzleOrigin.rotation;
                    this.particles[gun.GetInstanceID()].Add(particles);
                }

                gun.OnGunFired += OnGunFired;
            }
        }

        private void OnDestroy()
        {
            if (guns is null) return;

            for (int i = 0; i < guns.Count; i++)
            {
                var gun = guns[i];
                if (gun != null)
                {
                    gun.OnGunFired -= OnGunFired;
                }
            }
        }

        private void OnGunFired(Gun gun)
        {
            var part = particles[gun.GetInstanceID()];
            for (var i = 0; i < part.Count; i++)
            {
                // Clearing first restarts the effect from nothing, so rapid shots do not stack on
                // leftover particles.
                part[i].Clear(true);
                part[i].Play(true);
            }
        }
    }
}
