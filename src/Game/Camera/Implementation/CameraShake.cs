using UnityEngine;

namespace Game.Camera.Implementation
{
    /// <summary>
    /// Jolts this object's local position at random by up to strength, for duration seconds. A
    /// new shake replaces the running one.
    /// </summary>
    public class CameraShake : MonoBehaviour
    {
        private Vector3 restPosition;
        private float timeLeft;
        private float strength;

        public void Shake(float duration, float strength)
        {
            if (timeLeft <= 0)
            {
                restPosition = transform.localPosition;
            }

            timeLeft = duration;
            this.strength = strength;
        }

        private void Update()
        {
            if (timeLeft <= 0) return;

            timeLeft -= Time.deltaTime;
            transform.localPosition = timeLeft > 0
                ? restPosition + (Vector3)(Random.insideUnitCircle * strength)
                : restPosition;
        }
    }
}
