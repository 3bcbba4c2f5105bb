/*
 * Wraps UnityPurchasing for the configured catalogue and raises static events for its callbacks.
 * IsInitialized turns true only once OnStoreInitialized keeps the store's product map. Buying,
 * pricing and availability read that map, while the events carry the catalogue entry found by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using SELNOMEX.Purchases.API.Data;
using SELNOMEX.Purchases.Implementation;
using SELNOMEX.Purchases.Implementation.Data;
using SELNOMEX.Utils.Configs.API;
using UnityEngine.Purchasing;

namespace SELNOMEX.Purchases.API
{
    /// <summary>
    /// In-app purchases through the app store, for the products listed in PurchasesConfig (none
    /// without one).
    /// </summary>
    public static class HPurchases
    {
        [PublicAPI] public static event Action OnInitialized;
        [PublicAPI] public static event Action<IProductInfo> OnPurchaseInit;
        [PublicAPI] public static event Action<IProductInfo, TransactionType> OnPurchaseSuccess;
        [PublicAPI] public static event Action<IProductInfo, PurchaseFailureType> OnPurchaseFailure;
        [PublicAPI] public static event Action<IProductInfo> OnRefundSuccess;
        [PublicAPI] public static event Action OnRestoreFailure;

        private static List<ProductShopInfo> catalogue;
        private static IReadOnlyDictionary<string, Product> storeProducts;

        [PublicAPI] public static bool IsInitialized => storeProducts != null;

        [PublicAPI]
        public static void Init()
        {
            // HasConfig is checked first because GetConfig throws when no PurchasesConfig is
            // registered; in that case the store gets no products.
            catalogue = HConfigs.HasConfig<PurchasesConfig>() ? HConfigs.GetConfig<PurchasesConfig>().Products : new List<ProductShopInfo>();
            // Cleared so IsInitialized reads false until the store answers this Init, even on a
            // repeat call.
            storeProducts = null;
            // Prices go over as decimals, so PriceInCents 199 becomes 199 / 100m = 1.99, exact in
            // decimal.
            UnityPurchasing.Initialize(
                catalogue.Select(x => new Product(x.ProductId, x.PriceInCents / 100m)),
                OnStoreInitialized, OnStorePurchased, OnStorePurchaseFailed);
        }

        /// <summary>
        /// False before the store answers, for an id the store didn't return, or for a product it
        /// marks unavailable.
        /// </summary>
        [PublicAPI]
        public static bool IsProductAvailable(string productId) =>
            IsInitialized && storeProducts.TryGetValue(productId, out var product) && product.availableToPurchase;

        /// <summary>
        /// Starts the store's purchase flow; it ends in OnPurchaseSuccess or OnPurchaseFailure.
        /// </summary>
        [PublicAPI]
        public static void BuyProduct(string productId)
        {
            // Needs the store initialized and the id in both the catalogue and the store's map, or
            // a lookup throws; OnPurchaseInit fires before the store is asked.
            OnPurchaseInit?.Invoke(GetProductInfo(productId));
            UnityPurchasing.InitiatePurchase(storeProducts[productId]);
        }

        /// <summary>
        /// The store's price, e.g. "$1.99", or "1.99 USD" in ISO format.
        /// </summary>
        [PublicAPI]
        public static string GetLocalizedPrice(string productId, bool isoFormat)
        {
            var product = storeProducts[productId];
            return isoFormat ? $"{product.localizedPrice:0.00} {product.isoCurrencyCode}" : product.localizedPriceString;
        }

        [PublicAPI]
        public static void RestorePurchases()
        {
            // Only a failed restore raises an event here.
            UnityPurchasing.RestoreTransactions(isRestored =>
            {
                if (!isRestored)
                    OnRestoreFailure?.Invoke();
            });
        }

        private static void OnStoreInitialized(IReadOnlyDictionary<string, Product> products)
        {
            storeProducts = products;
            OnInitialized?.Invoke();
        }

        /// <summary>
        /// Every store purchase callback is reported as Buy.
        /// </summary>
        private static void OnStorePurchased(Product product) =>
            OnPurchaseSuccess?.Invoke(GetProductInfo(product.id), TransactionType.Buy);

        private static void OnStorePurchaseFailed(Product product, PurchaseFailureReason reason) =>
            OnPurchaseFailure?.Invoke(GetProductInfo(product.id), reason.GetFailureType());

        /// <summary>
        /// Gives the catalogue entry, not the store Product; First throws for an id missing from
        /// the catalogue.
        /// </summary>
        private static IProductInfo GetProductInfo(string productId) => catalogue.First(x => x.ProductId == productId);
    }
}
