/*
 * Fires each gun of an AI agent at the player while the agent is in the upper half of the track.
 * TryStartFiring starts one coroutine per gun, and each coroutine waits for that condition and the
 * gun's initial delay, then aims and fires every frame.
 */
using System.Collections;
using System.Linq;
using Game.Core;
using Game.Environment.GunManagement;
using UnityEngine;

namespace Game.Environment.ShootingManagement
{
	public class BasicAIWeaponSystem : AIWeaponsSystem
	{
		private Transform cachedTransform;
		private Vector3 PlayerPosition =>
			GameplayCore.ObjectManager?.PlayerAgent?.transform.position ?? Vector3.zero;
		private bool ShootingCheck => GameplayCore.ObjectManager != null &&
		                              GameplayCore.ObjectManager.PlayerAgent != null && IsInHalfTrackBounds;

		/// <summary>
		/// True only strictly between the track's vertical midpoint and its top; with bottom 0 and
		/// top 10, y must lie in (5, 10).
		/// </summary>
		private bool IsInHalfTrackBounds =>
			transform.position.y > (GameplayCore.Track.GetBoundary().bottom + GameplayCore.Track.GetBoundary().top) / 2f &&
			transform.position.y < GameplayCore.Track.GetBoundary().top;

		protected void Awake()
		{
			cachedTransform = transform;
		}

		protected override void TryStartFiring()
		{
			if (weapons == null || !weapons.Any())
				return;

			for (var i = 0; i < weapons.Count; i++)
			{
				var gunTuple = weapons[i];
				StartCoroutine(FireSpecificGunCoroutine(gunTuple.Item2));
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
					AimAtPosition(gun.transform, PlayerPosition);
					gun.Fire();
				}
				else
				{
					// Restarting rather than resuming makes the gun wait its initial delay again
					// after each pause.
					yield return new WaitUntil(() => isActiveAndEnabled && ShootingCheck);
					StartCoroutine(FireSpecificGunCoroutine(gun));
					yield break;
				}

				yield return new WaitForEndOfFrame();
			}
		}

		private void AimAtPosition(Transform transformToAim, Vector3 positionToAimAt)
		{
			// Points the gun's local up axis, not its forward axis, from this agent toward the
			// target.
			transformToAim.up = (positionToAimAt - transform.position).normalized;
		}
	}
}
