/*
 * In-game HUD. While the panel is active, its health bar pulls the player's health fraction
 * through a getter, which is cleared on deactivation.
 */
using Game.UI.Common;
using Game.UI.Widgets.SpecialEnemyWidget;
using Shared.WindowSystem;
using UnityEngine;
using static Game.Core.GameplayCore;

namespace Game.UI.Panels {
    public class GameplayHUD : PanelBase {
        [SerializeField] private ProgressBar healthBar;
        [SerializeField] private BossHudWidget enemyLabel;

        public void ShowEnemyLabel() {
            enemyLabel.gameObject.SetActive(true);
        }

        protected override void OnActivate() {
            healthBar.ValueGetter = GetPlayerHealth;
        }

        protected override void OnDeactivate() {
            healthBar.ValueGetter = null;
        }

        /// <summary>
        /// Returns 0 while no player agent exists, so the bar shows empty.
        /// </summary>
        private float GetPlayerHealth() {
            if (ObjectManager.PlayerAgent != null) {
                return ObjectManager.PlayerAgent.Health.HealthPercentage;
            }

            return 0;
        }
    }
}
