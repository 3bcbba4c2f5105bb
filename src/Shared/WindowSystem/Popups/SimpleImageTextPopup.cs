/*
 * A PopUp that adds a body text field and an optional image.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Shared.WindowSystem.Popups
{
    public class SimpleImageTextPopup : PopUp
    {
        [SerializeField]
        private Image image;
        [SerializeField]
        private TextMeshProUGUI textField;

        public Image Image => image;
        public TextMeshProUGUI TextField => textField;

        public void SetText(string text)
        {
            TextField.text = text;
            // Setting the text shows the image object again even after SetSprite hid it for a null
            // sprite; PopUpsManager calls SetSprite before SetText.
            image?.gameObject.SetActive(true);
        }

        public void SetSprite(Sprite sprite)
        {
            if (image == null)
                return;

            image.sprite = sprite;
            // A null sprite hides the image object.
            image.gameObject.SetActive(sprite != null);
        }
    }
}
