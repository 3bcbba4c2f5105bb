/*
 * Shop slot bound to one product. Set fills the title, price, graphic and description. For
 * currency-priced products it also sets the price sprite from the paying currency, and for
 * exchanges it replaces the description with the amount received. A click buys the bound product.
 */
using Core.Application;
using Game.Shop.Products.CurrencyProducts;
using Game.Shop.Products.InAppProducts;
using FenteRa.Api;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Shop.UI.Slots
{
    public class ShopSlot : UIBaseShopSlot
    {
        private FenteRa.Shop.Data.ProductBase offer;
   
        #region API
   
        public void Set(FenteRa.Shop.Data.ProductBase offer)
        {
            this.offer = offer;
            
            Setup(offer.title, offer.Price, offer.graphics, offer.description);

            if (offer is CurrencyProduct product && txtPrice != null)
            {
                txtPrice.SetCurrencySpriteType(App.Economy.GetCurrencyTypeById(product.fromCurrency.id));
            }
            if (offer is CurrencyExchange exchange)
            {
                // The amount is read when Set runs, so a later level change does not appear until
                // Set is called again.
                var newTxt = BigNumbersHelper.GetConvertedNumber(exchange.ToCurrency.amount);
                SetDescription(newTxt);
            }
        }
   
        protected override void OnClick()
        {
            base.OnClick();
            
            // Before Set is called there is no offer, and a click does nothing.
            offer?.Buy();
        }
   
        #endregion
    }

}
