/*
 * Plays the end-of-world sequence as a coroutine. It spawns the ending portal and waits until the
 * portal is in place and no pickups or enemy projectiles remain. It then shows the stage-completed
 * text and disables input. If the player is still alive, it stops the player's shooting and tweens
 * the player up past the portal.
 */
using System.Collections;
using Game.Core.Managers;
using Game.Environment.ShootingManagement;
using Game.SpawnManagement;
using Game.Utils.Commands;
using DG.Tweening;
using SELNOMEX.Utils;
using UnityEngine;

namespace Game.Core.Commands
{
    public struct OnEndOfWorldCommand : ICommand
    {
        const string STAGE_COMPLETED = "stage_completed";
        public void Execute()
        {
            CoroutineManager.StartCoroutine(PlayWorldEnding());
        }
        
        private IEnumerator PlayWorldEnding()
        {
            GameplayCore.SpawnStrategy.SpawnEndingPortal();
            // WaitUntil polls CanMoveToPortal once per frame, so the coroutine stays suspended
            // here for as long as pickups or enemy projectiles remain.
            yield return new WaitUntil(CanMoveToPortal);
            GameplayCore.EffectsController.TextInfos.ShowInfo(STAGE_COMPLETED, TextInfoType.Possitive);
            GameplayCore.PlayerInput.IsEnabled = false;
            if (GameplayCore.ObjectManager.PlayerAgent != null && GameplayCore.ObjectManager.PlayerAgent.IsAlive)
            {
                GameplayCore.ObjectManager.PlayerAgent.GetComponent<PlayerWeaponsSystem>().IsShootingEnabled = false;
                // After a 1 s delay the player moves for 1.75 s with InBack easing, which pulls
                // back slightly before accelerating toward the target.
                GameplayCore.ObjectManager.PlayerAgent.transform
                    .DOMove(DespawnPosition(), 1.75f).SetEase(Ease.InBack).SetDelay(1f);
            }
        }

        /// <summary>
        /// The target is 10 units straight above the ending portal, read once when the tween is
        /// created.
        /// </summary>
        private static Vector3 DespawnPosition() => GameplayCore.ObjectManager.EndingPortal.transform.position + Vector3.up * 10;

        private static bool CanMoveToPortal()
        {
            // The checks short-circuit, so nothing else is evaluated when GameplayCore.Instance is
            // null, and the portal's IsOnPosition is read only when a portal exists.
            return GameplayCore.Instance != null && GameplayCore.ObjectManager.EndingPortal != null
                                                 && GameplayCore.ObjectManager.EndingPortal.IsOnPosition
                                                 && GameplayCore.ObjectManager.GetPickupsCount <= 0
                                                 && GameplayCore.ObjectManager.GetEnemyProjectilesCount <= 0;
        }
    }
}
