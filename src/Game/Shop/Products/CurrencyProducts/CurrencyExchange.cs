/*
 * Shop product that trades one currency for another, with the amount received scaling with the
 * player's level through CalculateScaledCurrency. A purchase goes through CurrencyProduct.Buy. On
 * success, Execute credits the target currency and logs the trade. On failure, the trade is logged
 * with 0 and a can't-afford popup is shown. The debug fields let the Inspector plot the formula
 * for levels 1 to debugLevel whenever the base cost, the debug flag or the debug level changes.
 */
using System;
using Core.Application;
using FenteRa.Api;
using FenteRa.Currencies;
using Sirenix.OdinInspector;
using Shared.WindowSystem.Popups;
using UnityEngine;
using Zenject;
using static Core.Analytics;

namespace Game.Shop.Products.CurrencyProducts
{
    [Serializable]
    public class CurrencyExchange : CurrencyProduct
    {
        [SerializeField] private Currency toCurrency;

        [SerializeField, OnValueChanged("UpdateDebugCurve")]
        private float baseCost;

        [SerializeField, BoxGroup("Debug", true), OnValueChanged("UpdateDebugCurve")]
        private bool debugCurrency;

        [SerializeField, BoxGroup("Debug", true), ShowIf(nameof(debugCurrency)),
         OnValueChanged("UpdateDebugCurve"), Range(1, 100)]
        private int debugLevel;

        [SerializeField, BoxGroup("Debug", true), ShowIf(nameof(debugCurrency))]
        private AnimationCurve debugCurve;

        [SerializeField, BoxGroup("Debug", true), ShowIf(nameof(debugCurrency)), ReadOnly]
        private int debugValue;

        [SerializeField] private float multiplier = 1;
        public ShopCashTradeType analyticsTradeType;
        
        private void UpdateDebugCurve()
        {
            debugCurve = new AnimationCurve();

            // Adds one key per level from 1 through debugLevel; with debugLevel 0 the curve stays
            // empty.
            for (int i = 0; i < debugLevel; i++)
            {
                debugCurve.AddKey(i + 1, CalculateScaledCurrency(multiplier, i + 1, baseCost));
            }

            debugValue = CalculateScaledCurrency(multiplier, debugLevel, baseCost);
        }

        private static int CalculateScaledCurrency(float multiplier, int level, float baseCost)
        {
            // Example with baseCost 100 and multiplier 1: at level 1 the log is 0, so 100 - 0.9 =
            // 99.1 floors to 99. At level 10 the log base 1.0003 is about 7676.4, so 7676.4 + 100
            // - 9 floors to 7767. The floor comes before the multiplier, so a fractional
            // multiplier is handled by RoundToInt.
            return Mathf.RoundToInt(Mathf.FloorToInt(Mathf.Log(level, 1.0003f) + baseCost - (level * 0.9f)) * multiplier);
        }

        public Currency ToCurrency
        {
            get
            {
                // The amount is recomputed from the current level on every read. Execute's two
                // reads and the slot's description therefore all use the level at the moment they
                // run.
                var level = MApi.Leveling.GetCurrentLevel();

                return new Currency
                {
                    id = toCurrency.id,
                    amount = CalculateScaledCurrency(multiplier, level, baseCost)
                };
            }
        }

        public override void Execute()
        {
            MApi.Economy.AddCurrency(ToCurrency.id, ToCurrency.amount);

            // The analytics event receives the amount paid, not the amount received.
            ShopBuySoftCurrency(fromCurrency.amount, analyticsTradeType);
        }

        protected override void OnFailed()
        {
            base.OnFailed();
            ShopBuySoftCurrency(0, analyticsTradeType);
            Game.Utils.Singleton<PopUpsManager>.Instance.ShowCantAffordItemPopup();
        }
    }

}
