using UnityEngine;

namespace Game.Movement.Implementation
{
    /// <summary>
    /// Flies along its spawn facing at startSpeed; after startWaitTime, when accelerate is set,
    /// its speed changes by acceleration per second until it reaches targetSpeed.
    /// </summary>
    public class PhysicsMovement : MovementBase
    {
        private float waitLeft;

        protected override void OnConfigured()
        {
            waitLeft = data.startWaitTime;
        }

        protected override Vector3 GetVelocity()
        {
            waitLeft -= Time.deltaTime;
            if (data.accelerate && waitLeft <= 0)
            {
                speed = Mathf.MoveTowards(speed, data.targetSpeed, data.acceleration * Time.deltaTime);
            }

            return direction * speed;
        }
    }
}
