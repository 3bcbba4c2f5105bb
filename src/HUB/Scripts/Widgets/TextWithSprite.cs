using HUB.Scripts.Widgets.SpriteTexts;
using TMPro;
using UnityEngine;

namespace HUB.Scripts.Widgets
{
    /// <summary>
    /// The text component is fetched on each use, so it must sit on the same GameObject; a parent's
    /// OnEnable may write the text before this object's own Awake has run.
    /// </summary>
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class TextWithSprite : MonoBehaviour
    {
        /// <summary>
        /// Placeholders take the SetTextValue arguments, e.g. "&lt;sprite=0&gt; {0}" with 25 gives
        /// "&lt;sprite=0&gt; 25".
        /// </summary>
        [SerializeField] private string pattern = "<sprite=0> {0}";
        [SerializeField] protected TextWithSpriteConfig config;
        
        [SerializeField] private int assetIndex = default;

        private TextMeshProUGUI textMesh => GetComponent<TextMeshProUGUI>();
        
        public void SetTextValue(params object[] textValues)
        {
            textMesh.text = string.Format(pattern, textValues);
        }

        /// <summary>
        /// Takes effect on the next SetTextValue call; the current text is left unchanged.
        /// </summary>
        public void SetPattern(string pattern)
        {
            this.pattern = pattern;
        }

        protected void SetAssetIndex(int assetIndex)
        {
            this.assetIndex = assetIndex;
            Refresh();
        }

        /// <summary>
        /// Without a config the sprite asset is left as it is.
        /// </summary>
        private void Refresh()
        {
            if (config != null)
            {
                textMesh.spriteAsset = config.TryGetAsset(assetIndex);
            }
        }

        private void OnEnable()
        {
            Refresh();
        }
    }
}
