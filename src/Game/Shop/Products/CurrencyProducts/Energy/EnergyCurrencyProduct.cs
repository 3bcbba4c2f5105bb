/*
 * Currency product that acts on energy. FillEnergy refills it, and any other execute type raises
 * the energy limit by one. Each outcome sends its own analytics event, with the price paid on
 * success or 0 when the purchase fails.
 */
using System;
using Core.Application;
using Game.Core.Managers;
using FenteRa.Api;
using UnityEngine;
using Zenject;
using static Core.Analytics;

namespace Game.Shop.Products.CurrencyProducts.Energy
{
    [Serializable]
    public class EnergyCurrencyProduct : CurrencyProduct
    {
        public ExecuteType executeType;
        public override void Execute()
        {
            if (executeType == ExecuteType.FillEnergy)
            {
                ShopRefillFuel(fromCurrency.amount);
                App.Energy.FillEnergy();
            }
            else
            {
                ShopMoreMaxFuel(fromCurrency.amount);
                App.Energy.ExtendEnergyLimit(1);
            }
        }

        /// <summary>
        /// Replaces the base OnFailed without calling it, so a failure only sends the analytics
        /// event.
        /// </summary>
        protected override void OnFailed()
        {
            if (executeType == ExecuteType.FillEnergy)
            {
                ShopRefillFuel(0);
            }
            else
            {
                ShopMoreMaxFuel(0);
            }
        }
    }
}
