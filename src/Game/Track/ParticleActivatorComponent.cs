/*
 * Lets callers start or stop the ParticleSystem on the same GameObject, either with a bool or
 * through the parameterless Activate and Deactivate.
 */
using UnityEngine;

namespace Game.Track
{
    public class ParticleActivatorComponent : MonoBehaviour
    {
        private ParticleSystem particles;

        private void Awake()
        {
            // Cached once here, so Activate must not be called before Awake.
            particles = GetComponent<ParticleSystem>();
        }

        public void Activate(bool active)
        {
            if (active)
                particles.Play();
            else
                particles.Stop();
        }

        public void Activate()
            => Activate(true);

        public void Deactivate()
            => Activate(false);
    }
}
