/*
 * Drives AI guns with one coroutine per gun. Each coroutine waits for ShootingCheck, then waits
 * the gun's initial delay, then tries to fire every frame while the component is enabled; the
 * gun's own cooldown limits the actual fire rate. SetConfig builds the guns and starts firing, and
 * disabling stops all coroutines.
 */
using System;
using System.Collections;
using System.Linq;
using Game.Agents;
using Game.Configs;
using Game.Core;
using Game.Environment.GunManagement;
using UnityEngine;

namespace Game.Environment.ShootingManagement
{
    public class AIWeaponsSystem : WeaponsSystem
    {
        [SerializeField] protected ShootingAgentConfig shootingAgentConfig;

        protected virtual bool ShootingCheck => true;

        public void SetConfig(ShootingAgentConfig config)
        {
            shootingAgentConfig = config;
            // A null config leaves the guns unbuilt and firing not started.
            if (shootingAgentConfig == null)
                return;

            // PrepareGunsBasedOnData returns early once guns exist, so a second SetConfig keeps
            // the existing guns but starts another coroutine per gun.
            PrepareGunsBasedOnData(shootingAgentConfig.shootingData.Select(p => p.gunData).ToArray());
            TryStartFiring();
        }

        protected virtual void OnDisable()
        {
            StopAllCoroutines();
        }

        protected virtual void ShootGun(Gun gun)
        {
            gun.Fire();
        }

        protected virtual void TryStartFiring()
        {
            if(weapons != null && weapons.Any())
            {
                for (int i = 0; i < weapons.Count; i++)
                {
                    var weapon = weapons[i];
                    StartCoroutine(FireSpecificGunCoroutine(weapon.Item2));
                }
            }
        }

        private IEnumerator FireSpecificGunCoroutine(Gun gun)
        {
            while (!ShootingCheck && isActiveAndEnabled)
            {
                yield return new WaitForEndOfFrame();
            }

            yield return new WaitForSeconds(gun.InitialDelay);
            
            while (isActiveAndEnabled)
            {
                if (ShootingCheck)
                {
                    ShootGun(gun);
                }
                else
                {
                    // When the check fails mid-loop, a fresh coroutine is started once the check
                    // passes again, so the initial delay is waited again.
                    yield return new WaitUntil(() => isActiveAndEnabled && ShootingCheck);
                    StartCoroutine(FireSpecificGunCoroutine(gun));
                    yield break;
                }
                

                yield return new WaitForEndOfFrame();
            }
        }
    }
}
