/*
 * Signal with the product info and transaction type, fired after the bought count rises and the
 * product's Execute runs.
 */
using SELNOMEX.Purchases.API.Data;

namespace FenteRa.Shop.Signals
{
    public struct OnPurchaseSuccessSignal
    {
        public readonly IProductInfo productInfo;
        public readonly TransactionType transactionType;

        public OnPurchaseSuccessSignal(IProductInfo productInfo, TransactionType transactionType)
        {
            this.productInfo = productInfo;
            this.transactionType = transactionType;
        }
    }
}
