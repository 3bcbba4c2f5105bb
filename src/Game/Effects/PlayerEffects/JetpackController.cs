/*
 * Sets each engine's particle lifetime and the animator's velocity from the frame-to-frame
 * direction of the touch input position.
 */
using Game.Core;
using UnityEngine;

namespace Game.Effects.PlayerEffects
{
    public class JetpackController : MonoBehaviour
    {
        private static readonly int velocityId = Animator.StringToHash("velocity");

        [SerializeField] private ParticleSystem leftEngine;
        [SerializeField] private ParticleSystem rightEngine;
        [SerializeField] private Animator animator;

        [SerializeField] private float minThrust;
        [SerializeField] private float maxThrust;

        [SerializeField] private float deltaMultiplier;

        private Vector2 prevPosition;
        private Vector2 delta;
        private float velocity;

        private void Update()
        {
            Vector2 position = GameplayCore.PlayerInput.Position;
            // The direction points from the new position back to the old one, so moving right
            // gives a negative x; a finger that stays still normalizes to zero.
            delta = (prevPosition - position).normalized;
            prevPosition = position;

            ParticleSystem.MainModule leftEngineModule = leftEngine.main;
            leftEngineModule.startLifetime = new ParticleSystem.MinMaxCurve(
                Mathf.Lerp(minThrust, maxThrust, delta.x * deltaMultiplier / -1)
            );

            ParticleSystem.MainModule rightEngineModule = rightEngine.main;
            rightEngineModule.startLifetime = new ParticleSystem.MinMaxCurve(
                Mathf.Lerp(minThrust, maxThrust, delta.x * deltaMultiplier / 1)
            );

            // The sign is flipped for the animator so that moving right reads as positive.
            velocity = (velocity + (delta.x * deltaMultiplier)) / (1 + deltaMultiplier);
            animator.SetFloat(velocityId, -velocity);
        }
    }
}
