/*
 * Picks the sprite asset by currency type, through the config's index mapping. If the config is
 * not a CurrencyTextWithSpriteConfig, nothing changes.
 */
using Shared.CurrencyTranslation;

namespace HUB.Scripts.Widgets.SpriteTexts
{
    public class CurrencyTextWithSprite : TextWithSprite
    {
        private CurrencyTextWithSpriteConfig Config => config as CurrencyTextWithSpriteConfig;

        public void SetCurrencySpriteType(CurrencyType currencyType)
        {
            if (Config != null)
            {
                SetAssetIndex(Config.GetIndex(currencyType));
            }
        }
    }
}
