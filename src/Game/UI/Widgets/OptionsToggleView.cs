/*
 * Switches between an active and an inactive image to match a toggle's state. It syncs once on
 * Awake and then on every change.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Widgets {
    public class OptionsToggleView : MonoBehaviour {
        [SerializeField] private GameObject activeImage;
        [SerializeField] private GameObject deactiveImage;
        [SerializeField] private Toggle toggle;

        private void Awake() {
            Activate(toggle.isOn);
            toggle.onValueChanged.AddListener(Activate);
        }

        private void OnDestroy() {
            toggle.onValueChanged.RemoveListener(Activate);
        }

        /// <summary>
        /// Calling this directly changes only the images, not the toggle.
        /// </summary>
        public void Activate(bool isActive) {
            activeImage.SetActive(isActive);
            deactiveImage.SetActive(!isActive);
        }
    }
}
