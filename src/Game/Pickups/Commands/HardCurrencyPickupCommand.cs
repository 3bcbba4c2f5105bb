/*
 * Command that adds a fixed hard-currency amount, taken at construction, to the current session
 * total when executed. The amount is added exactly as stored.
 */
using DG.Tweening;
using Game.Utils.Commands;
using Game.Core;
using UnityEngine;

namespace Game.Pickups.Commands
{
    public struct HardCurrencyPickupCommand : ICommand
    {
        private readonly int currencyToAdAmount;

        public HardCurrencyPickupCommand(int currencyToAdAmount)
        {
            this.currencyToAdAmount = currencyToAdAmount;
        }
        
        public void Execute()
        {
            GameplayCore.Session.HardCurrency += currencyToAdAmount;
        }
    }
}
