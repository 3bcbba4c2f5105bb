/*
 * Feeds the animator a smoothed horizontal speed taken from this object's x movement in each
 * frame.
 */
using UnityEngine;

namespace Game.Effects.PlayerEffects
{
    public class AnimatorVelocitySetter : MonoBehaviour
    {
        private static readonly int velocityId = Animator.StringToHash("velocity");
      
        [SerializeField] [Range(1, 20)] private float sensitivity;
        [SerializeField] private Animator animator;

        private Vector3 prevPosition;
        private Vector3 delta;
        private float velocity;

        private void Start()
        {
            prevPosition = transform.position;
        }

        private void Update()
        {
            var position = transform.position;
            delta = position - prevPosition;

            prevPosition = position;

            // Averages the new reading with the old one: velocity 0, delta.x 0.1 and sensitivity
            // 10 give 0.5, then 0.75 if the same move repeats.
            velocity = (velocity + delta.x * sensitivity) / 2f;
            animator.SetFloat(velocityId, velocity);
        }
    }
}
