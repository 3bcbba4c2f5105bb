using UnityEngine;

namespace Game.Movement.Implementation
{
    /// <summary>
    /// Falls straight down, faster than the ground by its speed.
    /// </summary>
    public class DownMovement : MovementBase
    {
        protected override Vector3 GetVelocity() => Vector3.down * speed;
    }
}
