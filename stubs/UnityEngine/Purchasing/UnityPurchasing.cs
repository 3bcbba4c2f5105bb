// Stands in for Unity IAP and the app store behind it: no network; it lists the products asked for at once, and every buy ends as the user cancelling (nobody pays here) unless a test has called SetPurchasesSucceedForTests.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public static partial class UnityPurchasing
    {
        private static bool purchasesSucceedForTests;
        private static Action<Product> onPurchased;
        private static Action<Product, PurchaseFailureReason> onPurchaseFailed;

        /// <summary>
        /// For tests only: makes the following buys succeed (true) or end cancelled again (false).
        /// </summary>
        public static void SetPurchasesSucceedForTests(bool succeed) => purchasesSucceedForTests = succeed;

        public static void Initialize(IEnumerable<Product> products, Action<IReadOnlyDictionary<string, Product>> onInitialized,
            Action<Product> onPurchased, Action<Product, PurchaseFailureReason> onPurchaseFailed)
        {
            UnityPurchasing.onPurchased = onPurchased;
            UnityPurchasing.onPurchaseFailed = onPurchaseFailed;
            onInitialized(products.ToDictionary(x => x.id));
        }

        public static void InitiatePurchase(Product product)
        {
            Debug.Log($"[store] buy {product.id} {product.localizedPriceString}: " + (purchasesSucceedForTests ? "paid (test)" : "cancelled"));
            if (purchasesSucceedForTests)
                onPurchased(product);
            else
                onPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
        }

        /// <summary>
        /// Nothing was bought from this store, so nothing is restored.
        /// </summary>
        public static void RestoreTransactions(Action<bool> onRestored) => onRestored(true);
    }
}
