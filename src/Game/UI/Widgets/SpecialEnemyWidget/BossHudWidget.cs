/*
 * Boss panel for the current world. It switches between a dialog mode showing the score target and
 * a fight view with the boss's health bar and name. Reaching a set share of the finish points
 * switches it to dialog mode, a boss spawn switches it to the fight view, and world ending hides
 * it.
 */
using Core.Application;
using Shared.WindowSystem.Views;
using UnityEngine;
using static Game.Core.GameplayCore;
using GameState = Game.Core.Managers.GameState;

namespace Game.UI.Widgets.SpecialEnemyWidget {
    public class BossHudWidget : EnemyWidget {
        [SerializeField] private float minPointsPercentageToShowDialog = 0.2f;
        [SerializeField] private FormattedText dialogText;
        [SerializeField] private View view;

        private bool wasDialogShown;
        private float showMargin = 0.9f;

        /// <summary>
        /// Points still needed, floored at 0: with FinishPoints 1000 and a total of 750 it is 250,
        /// and past 1000 it stays 0.
        /// </summary>
        private int ScoreToBoss => Mathf.Max(0, App.Worlds.CurrentWorld.FinishPoints - ScoreManager.TotalScore);

        private void Awake() {
            ConfigureHealthBar(GetBossHealth);
            SpawnStrategy.OnBossSpawned += OnBossSpawnedHandler;
            
            ScoreManager.OnScoreUpdated += OnScoreChangedHandler;
            GameStateController.OnStateChanged += OnGameStateChangedHandler;

            // Hidden in worlds without a boss; OnEnable reads boss fields and expects one.
            gameObject.SetActive(App.Worlds.CurrentWorld.Boss != null);
            ToogleElements(true);
        }

        private void OnEnable() {
            SetName(App.Worlds.CurrentWorld.Boss.agentName);
            SetScoreLaber(App.Worlds.CurrentWorld.FinishPoints);
            SetAvatar(App.Worlds.CurrentWorld.Boss.avatarIcon);
            dialogText.SetText(App.Worlds.CurrentWorld.FinishPoints.ToString());
        }

        /// <summary>
        /// Reads as full health while no boss exists, so the bar starts full before the spawn.
        /// </summary>
        private float GetBossHealth() {
            if (ObjectManager != null && ObjectManager.Boss != null) {
                return ObjectManager.Boss.Health.HealthPercentage;
            }

            return 1f;
        }

        /// <summary>
        /// True hides the health bar's parent and the name, leaving the dialog content; false shows
        /// them.
        /// </summary>
        private void ToogleElements(bool isDialog) {
            healthBar.transform.parent.gameObject.SetActive(!isDialog);
            name.gameObject.SetActive(!isDialog);
        }

        /// <summary>
        /// With FinishPoints 1000 and the default 0.2 share, the threshold is 200. Crossing it
        /// switches to dialog mode once, and falling below it re-arms the switch.
        /// </summary>
        private void OnScoreChangedHandler(int score) {
            if (CheckScore(score) && !wasDialogShown) {
                ToogleElements(true);
                wasDialogShown = true;
            } else if (!CheckScore(score) && wasDialogShown) {
                wasDialogShown = false;
            }
        }

        private void OnBossSpawnedHandler() {
            ToogleElements(false);
        }

        private void OnGameStateChangedHandler(GameState state) {
            if (state == GameState.WorldEnding) {
                view.Hide();
            }
        }

        private void Update() {
            scoreLabel.SetText(ScoreToBoss.ToString());
            scoreLabel.gameObject.SetActive(ScoreToBoss > 0);
        }

        private bool CheckScore(int score) {
            return score >= App.Worlds.CurrentWorld.FinishPoints * minPointsPercentageToShowDialog;
        }
    }
}
