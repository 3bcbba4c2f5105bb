/*
 * Shows a brief overlay when the player's health reports a hit. The object is activated, the
 * material's _Alpha is tweened down to 0 with an ease-in-back, and a timed coroutine hides the
 * object again after duration seconds. Death hides it at once.
 */
using Game.Core;
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace Game.Effects
{
    public class OnHitEffect : MonoBehaviour
    {
        private const string ALPHA = "_Alpha";

        [SerializeField] private float duration;
        [SerializeField] private Material material;

        private Tweener tween;
        private YieldInstruction wait;

        private float tweenAlpha = 1;

        private void Start()
        {
            GameplayCore.ObjectManager.PlayerAgent.Health.OnHit += OnHitHandler;
            GameplayCore.ObjectManager.PlayerAgent.Health.OnDeath += OnDeathHandler;
            // Start runs only once, so the object can be hidden here while its subscriptions stay
            // in place.
            gameObject.SetActive(false);
            // The wait is built once and reused by every hit coroutine.
            wait = new WaitForSeconds(duration);
        }

        /// <summary>
        /// Kills the kept tween and puts _Alpha back at 1 so the shared material is not left faded.
        /// ObjectManager can be null during teardown.
        /// </summary>
        private void OnDestroy()
        {
            if (GameplayCore.ObjectManager != null && GameplayCore.ObjectManager.PlayerAgent != null)
            {
                GameplayCore.ObjectManager.PlayerAgent.Health.OnHit -= OnHitHandler;
                GameplayCore.ObjectManager.PlayerAgent.Health.OnDeath -= OnDeathHandler;
            }

            tween?.Kill();
            material.SetFloat(ALPHA, tweenAlpha);
        }

        private void OnHitHandler()
        {
            TweenAlpha();
            // The object is activated before StartCoroutine because a coroutine cannot start on an
            // inactive object.
            gameObject.SetActive(true);
            StartCoroutine(OnHitEffectCoroutine(duration));
        }

        private void TweenAlpha()
        {
            if (tween == null)
            {
                // Auto-kill is off, so this single tween survives completion and can be restarted
                // on later hits.
                tween = material.DOFloat(0, ALPHA, duration).SetEase(Ease.InBack).SetAutoKill(false);
                return;
            }

            // tweenAlpha stays 1, so each repeat hit resets the material to full alpha before the
            // fade replays.
            material.SetFloat(ALPHA, tweenAlpha);
            tween.Complete();
            tween.Restart(true, -1);
        }

        private void OnDeathHandler()
        {
            gameObject.SetActive(false);
        }

        private IEnumerator OnHitEffectCoroutine(float duration)
        {
            yield return wait;
            gameObject.SetActive(false);
        }
    }
}
