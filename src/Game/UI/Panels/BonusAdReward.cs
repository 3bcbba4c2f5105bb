/*
 * One reward entry in the bonus ad panel, with an amount text and an icon.
 */
using Shared.Helpers.IconManager;
using TMPro;
using UnityEngine;

namespace Game.UI.Panels {
    public class BonusAdReward : MonoBehaviour {
        [SerializeField] private TextMeshProUGUI textMesh;
        [SerializeField] private SpriteSetter spriteSetter;

        public void SetText(string txt) {
            textMesh.text = txt;
        }

        /// <summary>
        /// Looks up the larger icon variant by appending "_big" to the currency id.
        /// </summary>
        public void SetImage(string spriteId) {
            spriteSetter.Set(spriteId + "_big");
        }

        public void SetImage(Sprite sprite) {
            spriteSetter.Set(sprite);
        }

        public void Activate(bool activate) {
            gameObject.SetActive(activate);
        }
    }
}
