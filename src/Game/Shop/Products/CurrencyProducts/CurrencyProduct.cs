/*
 * Base class for products paid with in-game currency. Buy tries to remove the price and calls
 * Execute only if that succeeds; otherwise it calls OnFailed, which does nothing by default. The
 * displayed price is the fromCurrency amount.
 */
using FenteRa.Api;
using FenteRa.Currencies;
using FenteRa.Shop.Data;

namespace Game.Shop.Products.CurrencyProducts
{
    public abstract class CurrencyProduct : ProductBase
    {
        public Currency fromCurrency;
        public override string Price => fromCurrency.amount.ToString();
        
        /// <summary>
        /// Checks affordability without spending anything; Buy does not call it.
        /// </summary>
        public bool IsValid()
        {
            return MApi.Economy.HasEnough(fromCurrency);
        }

        public override void Buy()
        {
            if (MApi.Economy.TryRemoveCurrency(fromCurrency.id, fromCurrency.amount))
            {
                Execute();

                return;
            }

            OnFailed();
        }
        
        protected virtual void OnFailed()
        {
        }
    }
}
