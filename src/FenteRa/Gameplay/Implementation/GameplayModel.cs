/*
 * Charges for continues during a run, with the price rising through the configured cost tiers.
 * continueCount starts at 0, goes up only on a successful TryContinue, and returns to 0 in
 * EndGameplay, so each run starts again at the first tier.
 */
using FenteRa.Currencies.Api;
using FenteRa.Gameplay.Api;
using UnityEngine;

namespace FenteRa.Gameplay.Implementation
{
    public class GameplayModel : IGameplayModel
    {
        private readonly ContinueData continueData;
        private readonly ICurrencyModel currencyModel;

        private int continueCount;

        public GameplayModel(ICurrencyModel currencyModel, ContinueData continueData)
        {
            this.currencyModel = currencyModel;
            this.continueData = continueData;
        }

        public void StartGameplay()
        {
            Debug.Log("[Gameplay] StartGameplay");
        }

        public void EndGameplay()
        {
            Debug.Log("[Gameplay] EndGameplay");
            continueCount = 0;
        }

        public bool CanContinue()
        {
            return IsEnoughCurrency();
        }

        private bool IsEnoughCurrency()
        {
            return currencyModel.IsEnough(continueData.continueCurrencyId, CurrentContinueCost);
        }

        private int CurrentContinueCost => GetContinueCost(continueCount);

        private int GetContinueCost(int tierIndex)
        {
            // Clamping keeps the index in range: with costs [10, 20, 40], the third continue costs
            // 40 and so do all later ones.
            tierIndex = Mathf.Clamp(tierIndex, 0, continueData.ContinueTiers - 1);
            return continueData.continueCostList[tierIndex];
        }

        public bool TryContinue()
        {
            // A player who can't pay is refused before TryRemoveCurrency is called.
            if (!IsEnoughCurrency())
                return false;

            var success = currencyModel.TryRemoveCurrency(continueData.continueCurrencyId, CurrentContinueCost);

            // The run moves to the next tier only when the removal reports success.
            if (success) continueCount++;

            return success;
        }

        public Currencies.Currency GetContinueData()
        {
            // Reports the price of the next continue, not of the one already paid.
            return new Currencies.Currency(continueData.continueCurrencyId, CurrentContinueCost);
        }
    }
}
