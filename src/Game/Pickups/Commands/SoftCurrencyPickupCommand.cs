/*
 * Command that adds soft currency to the session, scaled by the current tier's multiplier.
 */
using DG.Tweening;
using Game.Utils.Commands;
using Game.Core;
using Game.Items.Api;
using Game.Utils;
using UnityEngine;

namespace Game.Pickups.Commands
{
    public struct SoftCurrencyPickupCommand : ICommand
    {
        private readonly int currencyToAdAmount;

        public SoftCurrencyPickupCommand(int currencyToAdAmount)
        {
            var tierBonus = global::Core.Application.App.TierUpgrade.CurrentLevelItem;
            // The multiplier is applied in the constructor, so a tier change between building and
            // executing the command has no effect. For example, 10 times 1.5 is 15 before Round(1)
            // produces the stored int.
            this.currencyToAdAmount = (currencyToAdAmount * tierBonus.softCurrencyMultiplier).Round(1);
        }

        public void Execute()
        {
            GameplayCore.Session.SoftCurrency += currencyToAdAmount;
        }
    }
}
