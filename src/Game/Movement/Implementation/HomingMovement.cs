using UnityEngine;

namespace Game.Movement.Implementation
{
    /// <summary>
    /// Flies forward and turns toward its target by at most rotationSpeed degrees per second.
    /// Without a target it flies straight.
    /// </summary>
    public class HomingMovement : MovementBase
    {
        private Transform target;
        private float rotationSpeed;

        public void Init(Transform target, float rotationSpeed)
        {
            this.target = target;
            this.rotationSpeed = rotationSpeed;
        }

        protected override Vector3 GetVelocity()
        {
            if (target != null)
            {
                var up = transform.up;
                var toTarget = (target.position - transform.position).normalized;
                var angleLeft = Mathf.Acos(Mathf.Clamp(Vector3.Dot(up, toTarget), -1f, 1f)) * Mathf.Rad2Deg;
                var turn = Mathf.Sign(Vector3.Cross(up, toTarget).z) * Mathf.Min(rotationSpeed * Time.deltaTime, angleLeft);
                transform.rotation = Quaternion.AngleAxis(turn, Vector3.forward) * transform.rotation;
            }

            return transform.up * speed;
        }
    }
}
