/*
 * Enemy guns fire only while a player exists and the enemy is in the upper half of the track, and
 * each gun is turned toward the player before it fires.
 */
using Game.Agents;
using Game.Core;
using Game.Environment.GunManagement;
using UnityEngine;

namespace Game.Environment.ShootingManagement
{
    public class EnemyAgentWeaponSystem : AIWeaponsSystem
    {
        public override Team TeamId => Team.Enemy;

        protected override bool ShootingCheck => GameplayCore.ObjectManager != null && GameplayCore.ObjectManager.PlayerAgent != null && IsInHalfTrackBounds;

        private Vector3 PlayerPosition => GameplayCore.ObjectManager?.PlayerAgent?.transform.position ?? Vector3.zero;

        /// <summary>
        /// Upper half means y is above the midpoint of bottom and top and below top: with bottom 0
        /// and top 10, y must lie strictly between 5 and 10.
        /// </summary>
        private bool IsInHalfTrackBounds => transform.position.y > (GameplayCore.Track.GetBoundary().bottom + GameplayCore.Track.GetBoundary().top) / 2f   
                                            && transform.position.y < GameplayCore.Track.GetBoundary().top;

        protected override void ShootGun(Gun gun)
        {
            AimAtPosition(gun.transform, PlayerPosition);
            gun.Fire();
        }
        
        private void AimAtPosition(Transform transformToAim, Vector3 positionToAimAt)
        {
            transformToAim.up = (positionToAimAt - transform.position).normalized;
        }
    }
}
