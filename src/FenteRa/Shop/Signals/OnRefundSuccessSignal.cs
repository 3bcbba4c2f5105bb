/*
 * Signal carrying the refunded product's info; the handler does not change bought counts.
 */
using SELNOMEX.Purchases.API.Data;

namespace FenteRa.Shop.Signals
{
    public struct OnRefundSuccessSignal
    {
        public readonly IProductInfo productInfo;

        public OnRefundSuccessSignal(IProductInfo productInfo)
        {
            this.productInfo = productInfo;
        }
    }
}
