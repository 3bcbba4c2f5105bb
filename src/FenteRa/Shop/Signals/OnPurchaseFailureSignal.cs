using SELNOMEX.Purchases.API.Data;

namespace FenteRa.Shop.Signals
{
    /// <summary>
    /// Carries the product and the failure reason reported by SELNOMEX purchases.
    /// </summary>
    public struct OnPurchaseFailureSignal
    {
        public readonly IProductInfo productInfo;
        public readonly PurchaseFailureType failureType;

        public OnPurchaseFailureSignal(IProductInfo productInfo, PurchaseFailureType failureType)
        {
            this.productInfo = productInfo;
            this.failureType = failureType;
        }
    }
}
