/*
 * Shows an avatar sprite framed by either the red or the white border, never both.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HUB.Scripts.UI
{
    public class UIAvatar : MonoBehaviour
    {
        [SerializeField] private Image avatar;
        [SerializeField] private GameObject whiteBorder;
        [SerializeField] private GameObject redBorder;

        public void Set(Sprite sprite, bool isRed)
        {
            avatar.sprite = sprite;
            whiteBorder.SetActive(!isRed);
            redBorder.SetActive(isRed);
        }
    }
}
