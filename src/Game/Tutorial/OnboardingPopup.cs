/*
 * Hint popup whose movable content can be repositioned; the first move records the content's
 * original anchored position so a reset can restore it.
 */
using TMPro;
using UnityEngine;

namespace Game.Tutorial
{
    public class OnboardingPopup : MonoBehaviour
    {
        public TextMeshProUGUI textContent;
        public RectTransform movableContent;

        private Vector3 defaultPosition;
        private bool isPositionSaved;

        /// <summary>
        /// Before any MoveContent call defaultPosition is still Vector3.zero, so a reset then moves
        /// the content to the anchor origin.
        /// </summary>
        public void ResetContentToDefaultPosition()
        {
            movableContent.anchoredPosition = defaultPosition;
        }

        public void MoveContent(Vector3 newAnchoredPos)
        {
            if (!isPositionSaved)
            {
                defaultPosition = movableContent.anchoredPosition;
                isPositionSaved = true;
            }

            movableContent.anchoredPosition = newAnchoredPos;
        }
    }
}
