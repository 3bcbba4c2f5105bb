/*
 * Holds the image and text components of one reward icon.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace HUB.Scripts.Widgets.LevelingCircle
{
    public class RewardInfoWidget : MonoBehaviour
    {
        public Image image;
        public TextMeshProUGUI text;
    }
}
