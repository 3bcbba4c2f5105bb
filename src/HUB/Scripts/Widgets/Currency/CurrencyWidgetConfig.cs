/*
 * Asset naming the single currency type that a currency widget displays and listens for.
 */
using Shared.CurrencyTranslation;
using UnityEngine;

namespace HUB.Scripts.Widgets.Currency
{
    [CreateAssetMenu(fileName = "CurrencyWidgetConfig", menuName = "Hub/Config/CurrencyWidgetConfig")]
    public class CurrencyWidgetConfig : ScriptableObject
    {
        public CurrencyType currencyType;
    }
}
