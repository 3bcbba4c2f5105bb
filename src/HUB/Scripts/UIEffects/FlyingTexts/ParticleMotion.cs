using System.Collections;
using SELNOMEX.Audio.API;
using SELNOMEX.Utils;
using Sirenix.OdinInspector;
using UnityEngine;

namespace HUB.Scripts.UIEffects.FlyingTexts
{
    /// <summary>
    /// Drives particles from this object's position toward the target, playing a sound as each
    /// particle spawns and, with the callback, as the first one arrives.
    /// </summary>
    public class ParticleMotion : MonoBehaviour
    {
        [SerializeField] private ParticleSystem ps;
        [SerializeField] private Transform target;
        [SerializeField] private AudioClip onSpawnSound;
        [SerializeField] private AudioClip onDespawnSound;

        private int numParticlesAlive;
        private ParticleSystem.Particle[] mParticles;
        private System.Action onComplete;

        /// <summary>
        /// The callback is stored, not queued, so a second Show before the flight ends replaces the
        /// first callback.
        /// </summary>
        public void Show (Vector3 from, System.Action onComplete)
        {
            this.onComplete = onComplete;
            ps.transform.position = from;
            CoroutineManager.StartCoroutine(Fly());
        }

        [Button("Play", ButtonSizes.Large)]
        public void Show()
        {
            Show(transform.position, null);
        }

        public void Stop()
        {
            ParticleSystem.EmissionModule emission = ps.emission;
            emission.enabled = false;
        }

        private IEnumerator Fly()
        {
            ps.gameObject.SetActive(true);
            // Simulating to time zero resets the system so a replay starts from an empty state.
            ps.Simulate(0);
            ps.Play();

            ParticleSystem.EmissionModule emission = ps.emission;
            emission.enabled = true;

            // Keeps running past the emission duration until every particle has died, so late
            // particles still reach the target.
            while (ps.time < ps.main.duration || numParticlesAlive > 0)
            {
                mParticles = new ParticleSystem.Particle[ps.main.maxParticles];
                numParticlesAlive = ps.GetParticles(mParticles);

                for (int i = 0; i < numParticlesAlive; i++)
                {
                    // Step is 1 at birth and 0 at death; for example 0.3s left of 1.2s gives 0.25,
                    // three quarters of the way to the target.
                    float step = mParticles[i].remainingLifetime / mParticles[i].startLifetime;
                    mParticles[i].position = Vector3.Lerp(target.position, transform.position, step);
                    
                    ParticleSystem.Particle p = mParticles[i];
                    Debug.LogWarning("STEP: " + (p.remainingLifetime / p.startLifetime));
                    Debug.LogWarning("RemeiningLifeTime: " + p.remainingLifetime);

                    // Step near zero means the particle is about to die at the target; the
                    // callback is cleared so it and the despawn sound run once per Show.
                    if (System.Math.Abs(step) < 0.01f && onComplete != null)
                    {
                        onComplete?.Invoke();
                        onComplete = null;
                        HAudio.Sound.Play(onDespawnSound);
                    }
                    // Fires while step is within 0.01 of 1, which is right after spawn.
                    if (System.Math.Abs(step - 1) < 0.01f)
                    {
                        HAudio.Sound.Play(onSpawnSound);
                    }
                }

                // Writes back only the live particles so the lerped positions take effect.
                ps.SetParticles(mParticles, numParticlesAlive);
                yield return null;
            }

            ps.gameObject.SetActive(false);
        }
    }
}
