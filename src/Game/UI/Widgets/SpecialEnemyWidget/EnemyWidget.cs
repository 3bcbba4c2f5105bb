/*
 * Base display for a special enemy: health bar, name, score and avatar. Each setter skips its
 * element when the reference is unassigned or destroyed.
 */
using System;
using Game.UI.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Widgets.SpecialEnemyWidget {
    public class EnemyWidget : MonoBehaviour {
        [SerializeField] protected ProgressBar healthBar;
        /// <summary>
        /// This field hides the inherited Object.name. In SetName the parameter shadows it, so
        /// this.name is the text component.
        /// </summary>
        [SerializeField] protected TextMeshProUGUI name;
        [SerializeField] protected FormattedText scoreLabel;
        [SerializeField] private Image avatar;
        

        public void ConfigureHealthBar(Func<float> healthGetter) {
            if (healthBar) {
                healthBar.ValueGetter = healthGetter;
            }
        }

        public void SetName(string name) {
            if (this.name) {
                this.name.text = name;
            }
        }

        public void SetScoreLaber(int score) {
            if (scoreLabel) {
                scoreLabel.SetText(score.ToString());
            }
        }

        public void SetAvatar(Sprite avatarSprite) {
            if (avatar) {
                avatar.sprite = avatarSprite;
            }
        }
    }
}
