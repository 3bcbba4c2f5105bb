/*
 * A LevelUpReward asset that, when claimed, adds count units of hard currency to the application's
 * economy.
 */
using Core.Application;
using FenteRa.Leveling.Api;
using Shared.CurrencyTranslation;
using UnityEngine;

namespace Game.Leveling.Rewards
{
    [CreateAssetMenu(fileName = "HardCurrencyReward", menuName = "Meta/Rewards/HardCurrencyReward")]
    public class HardCurrencyReward : LevelUpReward
    {
        public override void Claim(int count)
        {
            App.Economy.AddCurrency(CurrencyType.HardCurrency, count);
        }
    }
}
