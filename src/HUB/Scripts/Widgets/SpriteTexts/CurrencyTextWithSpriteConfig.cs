/*
 * A sprite-text config that also maps currency types to sprite asset indices, which the base
 * TryGetAsset then resolves to an asset.
 */
using System;
using System.Linq;
using Shared.CurrencyTranslation;
using UnityEngine;

namespace HUB.Scripts.Widgets.SpriteTexts
{
    /// <summary>
    /// One mapping row, serializable so the array is shown and saved in the inspector.
    /// </summary>
    [Serializable]
    public class CurrencyTypeToSpriteIndex
    {
        public CurrencyType currencyType;
        public int index;

        public CurrencyTypeToSpriteIndex(CurrencyType currencyType, int index)
        {
            this.currencyType = currencyType;
            this.index = index;
        }
    }
    
    [CreateAssetMenu(fileName = "CurrencyTextWithSpriteConfig", menuName = "Hub/Config/CurrencyTextWithSpriteConfig")]
    public class CurrencyTextWithSpriteConfig : TextWithSpriteConfig
    {
        /// <summary>
        /// By default, soft, hard and energy currency map to indices 0, 1 and 2.
        /// </summary>
        public CurrencyTypeToSpriteIndex[] currencyIndexing = new[]
        {
            new CurrencyTypeToSpriteIndex(CurrencyType.SoftCurrency, 0),
            new CurrencyTypeToSpriteIndex(CurrencyType.HardCurrency, 1),
            new CurrencyTypeToSpriteIndex(CurrencyType.Energy, 2)
        };

        public int GetIndex(CurrencyType currencyType)
        {
            // The first matching entry wins, so later duplicates for the same currency are
            // ignored; a currency with no entry gets index 0.
            return currencyIndexing.FirstOrDefault(p => p.currencyType == currencyType)?.index ?? 0;
        }
    }
}
