using UnityEngine;

namespace Game.Movement.Implementation
{
    /// <summary>
    /// Flies forward while its heading swings up to maxRotation degrees each way, sineSpeed
    /// radians per second.
    /// </summary>
    public class SineMovement : MovementBase
    {
        private Quaternion spawnRotation;
        private float time;

        protected override void OnConfigured()
        {
            spawnRotation = transform.rotation;
            time = 0;
        }

        protected override Vector3 GetVelocity()
        {
            time += Time.deltaTime;
            transform.rotation = spawnRotation * Quaternion.AngleAxis(data.maxRotation * Mathf.Sin(time * data.sineSpeed), Vector3.forward);
            return transform.up * speed;
        }
    }
}
