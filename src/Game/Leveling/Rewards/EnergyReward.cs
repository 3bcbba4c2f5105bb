/*
 * A LevelUpReward asset that, when claimed, adds count units of Energy currency to the
 * application's economy.
 */
using Core.Application;
using FenteRa.Leveling.Api;
using Shared.CurrencyTranslation;
using UnityEngine;

namespace Game.Leveling.Rewards
{
    [CreateAssetMenu(fileName = "EnergyReward", menuName = "Meta/Rewards/EnergyReward")]
    public class EnergyReward : LevelUpReward
    {
        public override void Claim(int count)
        {
            App.Economy.AddCurrency(CurrencyType.Energy, count);
        }
    }
}
