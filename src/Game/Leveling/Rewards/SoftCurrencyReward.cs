/*
 * A LevelUpReward asset that, when claimed, adds count units of soft currency to the application's
 * economy.
 */
using Core.Application;
using FenteRa.Leveling.Api;
using Shared.CurrencyTranslation;
using UnityEngine;

namespace Game.Leveling.Rewards
{
    [CreateAssetMenu(fileName = "SoftCurrencyReward", menuName = "Meta/Rewards/SoftCurrencyReward")]
    public class SoftCurrencyReward : LevelUpReward
    {
        public override void Claim(int count)
        {
            App.Economy.AddCurrency(CurrencyType.SoftCurrency, count);
        }
    }
}
