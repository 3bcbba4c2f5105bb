/*
 * Builds one Gun child object per GunData, places each gun at the mount whose type matches, and
 * keeps the data beside the gun so burst counts can return to their configured values. Guns are
 * built only once, and later calls to PrepareGunsBasedOnData do nothing. Subclasses decide the
 * team and when FireAll is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Application;
using Game.Agents;
using Game.Core;
using Game.Environment.GunManagement;
using Game.ObjectManagement.Api;
using Game.Utils;
using UnityEngine;

namespace Game.Environment.ShootingManagement
{
    public class WeaponsSystem : MonoBehaviour
    {
        private ISpawner spawner => GameplayCore.Spawner;

        /// <summary>
        /// Item1 is the gun's source data and Item2 the gun; the data is kept so AddBursts and
        /// ResetBursts start from the base count.
        /// </summary>
        protected readonly List<Tuple<GunData, Gun>> weapons = new List<Tuple<GunData, Gun>>();
        /// <summary>
        /// Builds a new list on each access.
        /// </summary>
        protected List<Gun> Guns => weapons.Select(x => x.Item2).ToList();

        public virtual Team TeamId { get; set; }
        public virtual bool IsShootingEnabled { get; set; } = true;

        public void FireAll()
        {
            if (!IsShootingEnabled) return;

            foreach (var weapon in weapons)
                weapon.Item2.Fire();
        }

        public void PrepareGunsBasedOnData(GunData[] data)
        {
            if (weapons.Count > 0) return;

            foreach (var gunData in data)
            {
                var gunObject = new GameObject("Weapon");
                gunObject.transform.SetParent(transform);
                var gun = gunObject.GetOrAddComponent<Gun>();
                gun.Set(gunData);
                weapons.Add(new Tuple<GunData, Gun>(gunData, gun));
            }

            var mounts = GetComponentsInChildren<GunPoint>(includeInactive: true);
            foreach (var mount in mounts)
            {
                // Side mounts are shown only when the side upgrade is unlocked, whatever subclass
                // runs this.
                if (mount.Type == GunPointType.SideLeft || mount.Type == GunPointType.SideRight)
                {
                    mount.gameObject.SetActive(App.TierUpgrade.CurrentLevelItem.sideDamageItem.IsUnlocked);
                }
            }
            
            // SetUpGun dereferences the mount's Origin, so every gun's point type needs a matching
            // child mount; inactive mounts are included in the search.
            weapons.ForEach(x => SetUpGun(x.Item1, x.Item2, mounts.FirstOrDefault(y => y.Type == x.Item1.pointType)));
        }

        public void ModifyGunsDamage(float modifer)
        {
            foreach (var weapon in weapons)
                weapon.Item2.GunDamageModifer = modifer;
        }

        private void SetUpGun(GunData gunData, Gun gun, GunPoint gunPoint)
        {
            gun.transform.position = gunPoint.Origin.position;
            gun.transform.rotation = gunPoint.transform.rotation;
            gun.FireRate = gunData.fireRate;
            gun.BurstCount = gunData.count;
            gun.BurstOffset = gunData.burstsOffset;
            gun.ProjectileConfig = gunData.projectileConfig;
            gun.SetSpawner(spawner);
            // TeamId is copied at setup, so a later change to the system's team does not reach
            // existing guns.
            gun.TeamId = TeamId;
        }

        public void AddBursts(int burstsToAdd)
        {
            foreach (var weapon in weapons)
                weapon.Item2.BurstCount = weapon.Item1.count + burstsToAdd;
        }

        public void ResetBursts()
        {
            foreach (var weapon in weapons)
                weapon.Item2.BurstCount = weapon.Item1.count;
        }

        public List<Gun> GetGuns()
        {
            return Guns;
        }
    }
}
