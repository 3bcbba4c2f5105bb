/*
 * Shows a marker on a fixed horizontal row that follows a track object's x position. It waits
 * until the object comes within showDistance above it, then scales in. Once the object is within
 * hideDistance, or is deactivated, the marker scales out and despawns. Init has to be called right
 * after spawning, because Update reads the target every frame.
 */
using System.Collections;
using Game.Agents;
using Game.Utils;
using DG.Tweening;
using Game.Core;
using UnityEngine;

namespace Game.Obstacles.Indicators
{
    public class WarningIndicator : MonoBehaviour
    {
        private Transform _transform;
        public Transform CachedTransform
        {
            get
            {
                if (_transform == null)
                {
                    _transform = transform;
                }

                return _transform;
            }
        }

        [SerializeField] private WarningIndicatorConfig config;


        private TrackObject targetTrackObj;
        
        private bool isHiding;
        /// <summary>
        /// LaneInDangerCommand reads this value so the marker spawns directly on its configured
        /// row.
        /// </summary>
        public float SpawnYPos => config.yPosition;
        
        public void Init(TrackObject trackObj)
        {
            targetTrackObj = trackObj;
            StartCoroutine(ShowCoroutine());
        }

        private void Awake()
        {
            CachedTransform.position = CachedTransform.position.SetY(config.yPosition);
        }

        private void OnEnable()
        {
            // OnEnable runs on every reuse from the pool, so each appearance starts invisible and
            // Show grows it from zero.
            CachedTransform.localScale = Vector3.zero;
        }

        private IEnumerator ShowCoroutine()
        {
            // The gap is the target's y minus the marker's y. For example, with showDistance 10
            // and the marker at y -4, a target at y 8 gives a gap of 12 and keeps waiting; at y 6
            // the gap is 10 and Show runs.
            yield return new WaitUntil(() => 
                targetTrackObj.transform.position.y - CachedTransform.position.y <= config.showDistance);
            Show();
        }
        private void Update()
        {
            CachedTransform.position = CachedTransform.position.SetX(targetTrackObj.transform.position.x);
            
            if (CanHide())
            {
                // The flag is set before Hide starts its tween, so CanHide returns false on later
                // frames and the despawn tween is not started again.
                isHiding = true;
                Hide();
            }
        }

        private bool CanHide()
        {
            // The target being deactivated also counts, so a target returned to the pool early
            // still clears its marker.
            return !isHiding && (targetTrackObj.transform.position.y - CachedTransform.position.y <= config.hideDistance ||
                                 !targetTrackObj.gameObject.activeSelf);
        }

        private void Show()
        {
            // Stops any running scale tween on this transform first, so it cannot fight the new
            // one.
            CachedTransform.DOKill();
            
            CachedTransform.DOScale(1, config.showTime).OnStart(() =>
            {
                gameObject.SetActive(true);
            });
            
            isHiding = false;
        }

        private void Hide()
        {
            // Stops the pending show wait, so Show cannot fire after hiding has begun.
            StopAllCoroutines();
            
            // The object is despawned once the shrink tween ends.
            CachedTransform.DOScale(0, config.showTime).OnComplete(() =>
            {
                GameplayCore.Spawner.Despawn(gameObject);
            });
            
            
        }
    }
}
