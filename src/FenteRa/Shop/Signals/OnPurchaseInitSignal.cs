/*
 * Signal carrying the product info when HPurchases reports that a purchase has begun.
 */
using SELNOMEX.Purchases.API.Data;

namespace FenteRa.Shop.Signals
{
    public struct OnPurchaseInitSignal
    {
        public readonly IProductInfo productInfo;

        public OnPurchaseInitSignal(IProductInfo productInfo)
        {
            this.productInfo = productInfo;
        }
    }    
}
