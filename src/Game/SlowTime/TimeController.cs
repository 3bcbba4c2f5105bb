using DG.Tweening;
using Game.Core;
using Game.Core.Managers;
using Game.Input.Api;
using Game.SlowTime.Config;
using UnityEngine;

namespace Game.SlowTime
{
    /// <summary>
    /// Owns Time.timeScale during a run. While playing, time slows when the finger is lifted and
    /// returns to normal when it is pressed again. Transitions run in real time.
    /// </summary>
    public class TimeController : MonoBehaviour
    {
        [SerializeField] private SlowTimeConfig config;

        private Tween timeScaleTween;

        private void Awake()
        {
            GameplayCore.PlayerInput.OnStateChanged += OnTouchStateChanged;
        }

        private void OnDestroy()
        {
            if (GameplayCore.Instance != null)
            {
                GameplayCore.PlayerInput.OnStateChanged -= OnTouchStateChanged;
            }
        }

        private void OnTouchStateChanged(TouchState touchState)
        {
            if (GameplayCore.GameStateController.State == GameState.Playing)
            {
                TweenTimeScale(touchState == TouchState.Notpressed);
            }
        }

        public void TweenTimeScale(bool slow, bool instant = false)
        {
            SetTimeScale(slow ? config.slowTimeFactor : 1f, instant ? 0f : config.transitionDuration);
        }

        /// <summary>
        /// Replaces any running transition; a duration of 0 sets the scale at once.
        /// </summary>
        public void SetTimeScale(float timeScale, float duration)
        {
            timeScaleTween?.Kill();
            if (duration <= 0)
            {
                Time.timeScale = timeScale;
                return;
            }

            timeScaleTween = DOTween.To(() => Time.timeScale, x => Time.timeScale = x, timeScale, duration).SetUpdate(true);
        }
    }
}
