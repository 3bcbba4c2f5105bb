/*
 * Keeps a velocity built from per-frame position deltas that decays toward zero, and decays less
 * while the object moves fast; subclasses can change how the delta is measured.
 */
using UnityEngine;

namespace Game.Effects.PlayerEffects
{
    public class TransformVelocityCalculator : MonoBehaviour
    {
        [SerializeField] protected float velocityToZero = 5f;
        [SerializeField] protected float estimatedMaxVelocityMagnitude = 4f;

        private Vector3 previousPos;

        public Vector3 Velocity { get; private set; }
        public Vector3 Delta { get; private set; }

        protected virtual Vector3 CalculateDelta() => transform.position - previousPos;

        protected virtual void Awake()
        {
            Delta = Vector3.zero;
            previousPos = transform.position;
        }

        private void Update()
        {
            Delta = CalculateDelta();
            Velocity += Delta;
            // Example: a deltaTime of 0.02 with velocityToZero 5 gives 0.1; subtracting a 0.2
            // delta over 4 leaves 0.05, so 95% of the velocity is kept.
            Velocity = Vector3.Lerp(Velocity, Vector3.zero,
                Mathf.Max(0, Time.deltaTime * velocityToZero - Delta.magnitude / estimatedMaxVelocityMagnitude));

            previousPos = transform.position;
        }
    }
}
