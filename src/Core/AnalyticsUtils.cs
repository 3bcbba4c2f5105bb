/*
 * Builds the prize and score payloads sent to Analytics. Prize payloads total currency amounts
 * into separate energy, soft and hard fields of a PrizeAnalyticsData. Both
 * GeneratePrizeAnalyticsData overloads go through AppendPrize, which adds one amount to the
 * matching field and throws for any other currency type.
 */
using System;
using System.Collections.Generic;
using FenteRa.Currencies;
using Shared.CurrencyTranslation;
using Shared.Utils;
using Game.Score.Implementation;
using UnityEngine;

namespace Core
{
    public static class AnalyticsUtils
    {
        /// <summary>
        /// A null or empty list gives an empty payload. Otherwise the wrapper resolves each entry's
        /// id to a type and adds its amount, so entries of one type sum: soft 50 and soft 30 give
        /// softCurrencyPrize 80.
        /// </summary>
        public static Analytics.PrizeAnalyticsData GeneratePrizeAnalyticsData(this CurrencyWrapper currencyWrapper, 
            List<Currency> rewardsList)
        {
            var prizeData = new Analytics.PrizeAnalyticsData();

            if (rewardsList.IsNullOrEmpty())
                return prizeData;

            for (var i = 0; i < rewardsList.Count; i++)
            {
                var currency = rewardsList[i];
                var currencyType = currencyWrapper.GetCurrencyTypeById(currency.id);
                // The returned value is assigned back, so the running total holds whether
                // PrizeAnalyticsData is a struct or a class.
                prizeData = prizeData.AppendPrize(currencyType, currency.amount);
            }

            return prizeData;
        }
           
        public static Analytics.PrizeAnalyticsData GeneratePrizeAnalyticsData(CurrencyType currencyType, int amount)
        {
            return new Analytics.PrizeAnalyticsData().AppendPrize(currencyType, amount);
        }

        private static Analytics.PrizeAnalyticsData AppendPrize(this Analytics.PrizeAnalyticsData prizeData, CurrencyType currencyType, int amount)
        {
            switch (currencyType)
            {
                case CurrencyType.Energy:
                    prizeData.energyPrize += amount;
                    break;
                case CurrencyType.SoftCurrency:
                    prizeData.softCurrencyPrize += amount;
                    break;
                case CurrencyType.HardCurrency:
                    prizeData.hardCurrencyPrize += amount;
                    break;
                default:
                    // One unsupported entry aborts the whole list, because nothing in these
                    // methods catches the exception.
                    throw new ArgumentOutOfRangeException();
            }

            return prizeData;
        }

        public static Analytics.ScoreAnalyticsData GetAnalyticsScoreData(this ScoreManager scoreManager)
        {
            return new Analytics.ScoreAnalyticsData
            {
                bonusScore = scoreManager.BonusScore,
                totalScore = scoreManager.TotalScore,
                enemysScore = scoreManager.EnemiesScore
            };
        }
    }
}
