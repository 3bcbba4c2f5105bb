using Game.Core;
using UnityEngine;

namespace Game.Movement.Implementation
{
    /// <summary>
    /// Like DownMovement, but turned once at spawn toward where the player is.
    /// </summary>
    public class AimingDownMovement : MovementBase
    {
        private Vector3 aim;

        protected override void OnConfigured()
        {
            var player = GameplayCore.ObjectManager.PlayerAgent;
            aim = player != null ? (player.transform.position - transform.position).normalized : Vector3.down;
            transform.rotation = Quaternion.FromToRotation(Vector3.down, aim);
        }

        protected override Vector3 GetVelocity() => aim * speed;
    }
}
