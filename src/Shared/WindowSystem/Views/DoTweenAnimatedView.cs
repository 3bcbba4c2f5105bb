/*
 * A view that plays its DOTween animations when shown and plays them backwards when hidden. Both
 * paths run as coroutines that wait for the longest duration plus delay before raising OnShown or
 * OnHidden. On hide, the object is deactivated only after that wait.
 */
using System.Collections;
using System.Linq;
using DG.Tweening;
using UnityEngine;


namespace Shared.WindowSystem.Views
{
    public class DoTweenAnimatedView : GameObjectView
    {
        [SerializeField]
        private DOTweenAnimation[] doTweenAnimations;
        
        
        /// <summary>
        /// Activates the object right away, then plays the animations from the start. A hide still
        /// running is stopped, so it cannot deactivate the object shown again.
        /// </summary>
        public override void Show()
        {
            StopAllCoroutines();
            gameObject.SetActive(true);
            StartCoroutine(ShowCoroutine());
        }

        /// <summary>
        /// Does not stop a show coroutine that is still running, so OnShown can still fire during
        /// the hide.
        /// </summary>
        public override void Hide()
        {
            StartCoroutine(HideCoroutine());
        }

        private IEnumerator ShowCoroutine()
        {
            // Max throws on an empty array, so at least one animation must be assigned or found.
            // For example, animations of 0.3 s with a 0.1 s delay and of 0.5 s with no delay give
            // a wait of 0.5 s.
            var animationTime = doTweenAnimations.Max(p => p.duration + p.delay);
            
            foreach (var doTweenAnimation in doTweenAnimations)
            {
                doTweenAnimation.DORestart();
            }
            
            yield return new WaitForSeconds(animationTime);
            
            OnShown?.Invoke();
        }

        private IEnumerator HideCoroutine()
        {
            var animationTime = doTweenAnimations.Max(p => p.duration + p.delay);
            
            foreach (var doTweenAnimation in doTweenAnimations)
            {
                // Completing each tween first jumps it to its end state, so the backward play
                // covers the full range.
                doTweenAnimation.DOComplete();
                doTweenAnimation.DOPlayBackwards();
            }
            
            yield return new WaitForSeconds(animationTime);
            
            OnHidden?.Invoke();
            // Deactivated only after the wait, so the object stays visible during the reverse
            // animation.
            gameObject.SetActive(false);
        }

        private void Awake()
        {
            // A serialized list takes precedence; otherwise the active DOTweenAnimation components
            // on this object and its children are used.
            if (doTweenAnimations == null || doTweenAnimations.Length == 0)
            {
                doTweenAnimations = GetComponentsInChildren<DOTweenAnimation>();
            }
        }
    }
}
