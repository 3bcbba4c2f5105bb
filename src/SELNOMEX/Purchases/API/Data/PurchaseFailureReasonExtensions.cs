/*
 * Translates a Unity Purchasing failure reason into the package's own PurchaseFailureType, so
 * callers never depend on Unity's enum directly. Seven reasons map to same-named values. Unlike
 * the product type mapping, this one never throws: any reason without a case, including ones added
 * to Unity's enum later, falls back to Unknown.
 */
using UnityEngine.Purchasing;

namespace SELNOMEX.Purchases.API.Data
{
    static class PurchaseFailureReasonExtensions
    {
        public static PurchaseFailureType GetFailureType(this PurchaseFailureReason reason)
        {
            // Unknown is the fallback for every reason the switch below does not list.
            var failureType = PurchaseFailureType.Unknown;
            switch (reason)
            {
                case PurchaseFailureReason.PurchasingUnavailable:
                    failureType = PurchaseFailureType.PurchasingUnavailable;
                    break;
                case PurchaseFailureReason.ExistingPurchasePending:
                    failureType = PurchaseFailureType.ExistingPurchasePending;
                    break;
                case PurchaseFailureReason.ProductUnavailable:
                    failureType = PurchaseFailureType.ProductUnavailable;
                    break;
                case PurchaseFailureReason.SignatureInvalid:
                    failureType = PurchaseFailureType.SignatureInvalid;
                    break;
                case PurchaseFailureReason.UserCancelled:
                    failureType = PurchaseFailureType.UserCancelled;
                    break;
                case PurchaseFailureReason.PaymentDeclined:
                    failureType = PurchaseFailureType.PaymentDeclined;
                    break;
                case PurchaseFailureReason.DuplicateTransaction:
                    failureType = PurchaseFailureType.DuplicateTransaction;
                    break;
            }

            return failureType;
        }
    }
}
