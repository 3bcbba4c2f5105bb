/*
 * In-app product that, when executed, adds its single currency amount to the player's economy.
 */
using System;
using FenteRa.Api;
using FenteRa.Currencies;
using FenteRa.Shop.Data;

namespace Game.Shop.Products.InAppProducts
{
    [Serializable]
    public class CurrencyPack : InAppProduct
    {
        public Currency currency;
        
        public override void Execute()
        {
            MApi.Economy.AddCurrency(currency.id, currency.amount);
        }
    }
}
