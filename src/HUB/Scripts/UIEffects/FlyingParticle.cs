/*
 * Plays a particle burst at a given point, then pulls every live particle toward the target
 * transform over the particles' start lifetime, firing a completion callback once along the way.
 * Show stores the callback, moves the emitter and runs Fly through CoroutineManager. Fly plays the
 * explosion sound and waits delay seconds. Each frame after that it rewrites the particle
 * positions and advances the shared timer. When the timer reaches the lifetime, it switches the
 * emitter object off.
 */
using System;
using System.Collections;
using SELNOMEX.Audio.API;
using SELNOMEX.Utils;
using Sirenix.OdinInspector;
using UnityEngine;

namespace HUB.Scripts.UIEffects
{
    public class FlyingParticle : MonoBehaviour
    {
        [SerializeField] private ParticleSystem ps;
        [SerializeField] private Transform target;
        [SerializeField] private float delay;
        [SerializeField] private float callbackTime;
        [SerializeField] private AudioClip clipExplosion;
        [SerializeField] private AudioClip clipCashRegister;
        
        private int numParticlesAlive;
        private float timer;
        private Action onComplete;

        private ParticleSystem.Particle[] mParticles;

        public void Show(Vector3 from, Action onComplete)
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

        private IEnumerator Fly()
        {
            ps.gameObject.SetActive(true);
            ps.Simulate(0);
            ps.Play();
            HAudio.Sound.Play(clipExplosion);
            timer = 0;
            
            // The run length is the constant start lifetime, e.g. 2 s. The delay does not add to
            // it, because the timer only advances inside the loop, after the wait.
            var duration = ps.main.startLifetime.constant;

            yield return new WaitForSeconds(delay);
            
            while (timer < duration)
            {
                mParticles = new ParticleSystem.Particle[ps.main.maxParticles];
                numParticlesAlive = ps.GetParticles(mParticles);
                // t grows from 0 toward 1. Each frame lerps from the already moved position, so in
                // a frame with t = 0.5 half the remaining gap is closed.
                var t = timer / ps.main.startLifetime.constant;

                for (int i = 0; i < numParticlesAlive; i++)
                {
                    mParticles[i].position = Vector3.LerpUnclamped(mParticles[i].position, target.position, t);
                }

                ps.SetParticles(mParticles, numParticlesAlive);
                    
                timer += Time.deltaTime;

                // With duration 2 and delay 0.5, this fires once the timer passes 1.5, or earlier
                // if it reaches callbackTime. Clearing onComplete makes it fire at most once. With
                // no callback, as from the Play button, the cash-register sound never plays.
                if ((timer + delay > duration || callbackTime <= timer) && onComplete != null)
                {
                    onComplete?.Invoke();
                    onComplete = null;
                    HAudio.Sound.Play(clipCashRegister);
                }
                
                yield return null;
            }
            
            ps.gameObject.SetActive(false);
        }
    }
}
