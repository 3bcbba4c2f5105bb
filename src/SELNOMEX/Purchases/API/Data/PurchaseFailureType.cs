/*
 * Why a purchase failed; HPurchases turns the store's failure reason into one of these.
 */
namespace SELNOMEX.Purchases.API.Data
{
    public enum PurchaseFailureType
    {
        Unknown,
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction
    }
}
