/*
 * Window that is visible only while the game is playing and no touch is pressed, and fades out
 * otherwise. It listens to both touch-state and game-state changes and rechecks both states on
 * each, so either source can show or hide it. The change is instant when the game state becomes
 * Continue; in every other case it fades over the configured transition duration.
 */
using DG.Tweening;
using Game.Core;
using Game.Core.Managers;
using Game.Input.Api;
using Game.SlowTime.Config;
using Shared.WindowSystem.Views;
using UnityEngine;

namespace Game.SlowTime.Implementation
{
    public class HoldFingerWindow : GameObjectView
    {
        [SerializeField]
        private SlowTimeConfig config;
        [SerializeField]
        private CanvasGroup canvasGroup;

        private void Awake()
        {
            GameplayCore.PlayerInput.OnStateChanged += OnStateChanged;
            GameplayCore.GameStateController.OnStateChanged += OnStateChanged;
        }

        private void OnDestroy()
        {
            // Unsubscribing is skipped when the GameplayCore instance is already gone.
            if (GameplayCore.Instance != null)
            {
                GameplayCore.PlayerInput.OnStateChanged -= OnStateChanged;
                GameplayCore.GameStateController.OnStateChanged -= OnStateChanged;
            }
        }

        private void OnStateChanged(GameState gameState)
        {
            bool instant = gameState == GameState.Continue;

            Fade(instant);
        }

        private void OnStateChanged(TouchState touchState)
        {
            Fade(false);
        }

        private void Fade(bool instant = false)
        {
            bool isVisible = GameplayCore.PlayerInput.State == TouchState.Notpressed &&
                             GameplayCore.GameStateController.State == GameState.Playing;

            // Any running fade on the group is killed first, so an earlier fade cannot finish
            // after the new target is set.
            canvasGroup.DOKill();
            if (instant)
                canvasGroup.alpha = isVisible ? 1 : 0;
            else
                canvasGroup.DOFade(isVisible ? 1 : 0, config.transitionDuration).timeScale = 1f;
        }
    }
}
