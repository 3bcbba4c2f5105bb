using UnityEngine;
using UnityEngine.UI;

namespace HUB.Scripts.UI
{
    /// <summary>
    /// Shows the current tier's icon where its preset places it.
    /// </summary>
    public class UITierSlot : MonoBehaviour
    {
        [SerializeField] private Image icon;

        public void Set(Sprite sprite)
        {
            icon.sprite = sprite;
        }

        public void SetPositioning(TierIconPreset preset)
        {
            RectTransform t = icon.transform as RectTransform;
            t.anchoredPosition = preset.positioning;
            t.sizeDelta = preset.size;
        }
    }
}
