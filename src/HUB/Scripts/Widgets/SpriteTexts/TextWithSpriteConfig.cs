/*
 * Asset listing TMP sprite assets that a text-with-sprite picks by index.
 */
using System.Linq;
using TMPro;
using UnityEngine;

namespace HUB.Scripts.Widgets.SpriteTexts
{
    [CreateAssetMenu(fileName = "TextWithSpriteConfig", menuName = "Hub/Config/TextWithSpriteConfig")]
    public class TextWithSpriteConfig : ScriptableObject
    {
        [SerializeField] private TMP_SpriteAsset[] spriteAssets;

        /// <summary>
        /// An out-of-range index falls back to the first asset, and an empty array gives null. For
        /// example, index 5 with 3 assets returns asset 0.
        /// </summary>
        public TMP_SpriteAsset TryGetAsset(int index)
        {
            if (!spriteAssets.Any())
            {
                return null;
            }
            
            if (spriteAssets.Length > index && index >= 0)
            {
                return spriteAssets[index];    
            }
            
            return spriteAssets.FirstOrDefault();
        }
    }
}
