/*
 * Builds the reward list for a bonus ad from configured amounts, looking up each currency's id
 * through the economy service. Energy is offered only when energy is limited and low. Gold and
 * soft currency are always added, with soft currency scaled from the session amount and kept above
 * a floor.
 */
using Core.Application;
using Game.Core;
using FenteRa.Currencies;
using SELNOMEX.Utils.Configs.API;
using Shared.CurrencyTranslation;
using System.Collections.Generic;
using UnityEngine;

namespace Game.UI.Configs
{
    [CreateAssetMenu(fileName = "BonusAdRewardsConfig", menuName = "Gameplay/Configs/BonusAdRewardsConfig")]
    public class BonusAdRewardsConfig : AbstractConfig
    {
        [SerializeField] private float softCurrencyMultiplier = 4;
        [SerializeField] private int minSoftCurrencyAmount = 100;
        [SerializeField] private int goldRewardAmount = 4;
        [SerializeField] private int energyRewardAmount = 1;
        [SerializeField] private int minEnergyToShowEnergyReward = 1;
        
        public List<Currency> GetRewards()
        {
            List<Currency> rewards = new List<Currency>();
            
            var energyCurrency = App.Economy.GetCurrency(CurrencyType.Energy);
            // With the default threshold of 1, energy at 0 or 1 adds the energy reward. Unlimited
            // energy never does.
            if (!App.Energy.IsUnlimited && energyCurrency.amount <= minEnergyToShowEnergyReward)
            {
                rewards.Add(GetEnergy());
            }
            // The list order is energy (when present), then gold, then soft currency.
            rewards.Add(GetGold());
            rewards.Add(GetSoftCurrency());
            
            return rewards;
        }

        private Currency GetGold()
        {
            var key = App.Economy.GetCurrency(CurrencyType.HardCurrency).id;

            return new Currency{amount = goldRewardAmount, id = key};
        }
        
        private Currency GetEnergy()
        {
            var key = App.Economy.GetCurrency(CurrencyType.Energy).id;

            return new Currency{amount = energyRewardAmount, id = key};
        }
        
        private Currency GetSoftCurrency()
        {
            var key = App.Economy.GetCurrency(CurrencyType.SoftCurrency).id;
            float value = GameplayCore.Session.SoftCurrency * softCurrencyMultiplier;
            
            // With multiplier 4, a session amount of 30 gives 120, while 10 gives 40, which is
            // raised to the minimum of 100 before rounding.
            value = Mathf.Max(value, minSoftCurrencyAmount);

            return new Currency{amount = Mathf.RoundToInt(value), id = key};
        }
    }
}
