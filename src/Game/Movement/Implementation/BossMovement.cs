using Game.Core;
using UnityEngine;

namespace Game.Movement.Implementation
{
    /// <summary>
    /// Comes down with the ground to the upper quarter of the track, then holds that height and
    /// sweeps from side to side between the track edges at its speed.
    /// </summary>
    public class BossMovement : MovementBase
    {
        private float sideways = 1f;

        protected override bool ScrollsWithGround => transform.position.y > HoldLineY(GameplayCore.Track.GetBoundary());

        protected override Vector3 GetVelocity()
        {
            if (ScrollsWithGround)
            {
                return Vector3.zero;
            }

            var boundary = GameplayCore.Track.GetBoundary();
            if (transform.position.x <= boundary.left) sideways = 1f;
            if (transform.position.x >= boundary.right) sideways = -1f;
            return Vector3.right * (sideways * speed);
        }
    }
}
