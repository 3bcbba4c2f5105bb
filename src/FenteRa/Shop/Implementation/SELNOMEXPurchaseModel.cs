/*
 * Connects HPurchases to the game. The constructor attaches handlers to the HPurchases static
 * events and then calls Init. BuyProduct checks the request and forwards it to HPurchases. The
 * success handler raises the bought count in the shared PurchasesData, runs the product's Execute
 * and then fires a signal. Counts stay in memory until Save is called.
 */
namespace FenteRa.Shop.Implementation
{
    using Data;
    using SELNOMEX.Purchases.API.Data;
    using Signals;
    using System.Collections.Generic;
    using System.Linq;
    using API;
    using Zenject;
    using UnityEngine;
    using SELNOMEX.Purchases.API;

    /// <summary>
    /// Bridges SELNOMEX purchases to the game: counts purchases, grants product rewards and relays store
    /// events as signals.
    /// </summary>
    public class SELNOMEXPurchaseModel : IPurchaseModel
    {
        private SignalBus signalBus;
        private PurchasesData purchasesData;
        
        private List<InAppProduct> products;


        public SELNOMEXPurchaseModel(SignalBus signalBus, List<InAppProduct> products, PurchasesData purchasesData)
        {
            this.signalBus = signalBus;
            this.products = products;
            this.purchasesData = purchasesData;

            // Handlers are attached before Init is called, so any event raised during Init already
            // has a listener.
            HPurchases.OnInitialized += OnInitialized;
            HPurchases.OnPurchaseInit += OnPurchaseInit;
            HPurchases.OnPurchaseSuccess += OnPurchaseSuccess;
            HPurchases.OnPurchaseFailure += OnPurchaseFailure;
            HPurchases.OnRefundSuccess += OnRefundSuccess;
            HPurchases.OnRestoreFailure += OnRestoreFailure;
            
            HPurchases.Init();
        }


        public void BuyProduct(string productID)
        {
            // Checks run in this order: initialized, defined in config, available. Each failed
            // check logs a warning and returns without starting a purchase.
            var configProduct = products.FirstOrDefault(x => x.id == productID);   
            
            if (!HPurchases.IsInitialized)
            {
                Debug.LogWarning($"[Shop] Purchases are not initialized");
                return;
            }

            if (configProduct == null)
            {
                Debug.LogWarning($"[Shop] Product {productID} is not defined in config");
                return;
            }

            if (!IsProductAvailable(productID))
            {
                Debug.LogWarning($"[Shop] Product {productID} is not available");
                return;
            }

            HPurchases.BuyProduct(productID);
        }

        public bool IsProductAvailable(string productID)
        {
            return HPurchases.IsProductAvailable(productID);
        }

        public bool IsInitialized()
        {
            return HPurchases.IsInitialized;
        }

        public int ProductBoughtCount(string productID)
        {
            // An id with no entry gives 0 instead of throwing.
            return purchasesData.Get(productID)?.boughtCount ?? 0;
        }

        public string GetLocalizedPrice(string productID, bool isoFormat)
        {
            return HPurchases.GetLocalizedPrice(productID, isoFormat);
        }

        #region Callbacks

        private void OnRestoreFailure()
        {
            signalBus.Fire<OnRestoreFailureSignal>();
            Debug.Log($"[Shop] Restore failed");
        }

        private void OnRefundSuccess(IProductInfo productInfo)
        {
            signalBus.Fire(new OnRefundSuccessSignal(productInfo));
            Debug.Log($"[Shop] Product {productInfo?.ProductId} refunded successfully");
        }

        private void OnPurchaseFailure(IProductInfo productInfo, PurchaseFailureType failureType)
        {
            signalBus.Fire(new OnPurchaseFailureSignal(productInfo, failureType));
            Debug.Log($"[Shop] Purchase failed. Product: {productInfo?.ProductId}, Error: {failureType}");
        }

        private void OnPurchaseSuccess(IProductInfo productInfo, TransactionType transactionType)
        {
            // The count rises only in memory; it is stored when Save is called.
            PurchasesData.Entry data = purchasesData.Get(productInfo?.ProductId);
            data.boughtCount++;
            
            // The count rises and the reward is granted before the signal fires, so listeners see
            // the updated state.
            HandleProductPurchase(productInfo);

            signalBus.Fire(new OnPurchaseSuccessSignal(productInfo, transactionType));
            Debug.Log($"[Shop] Purchase successful. Product: {productInfo?.ProductId}, TransactionType: {transactionType}");
        }

        private void OnPurchaseInit(IProductInfo productInfo)
        {
            signalBus.Fire(new OnPurchaseInitSignal(productInfo));
            Debug.Log($"[Shop] Purchase initialized. Product: {productInfo?.ProductId}");
        }

        private void OnInitialized()
        {
            Debug.Log($"[Shop] Purchases initialized");
        }

        #endregion

        private void HandleProductPurchase(IProductInfo productInfo)
        {
            // A product id that is not in the config list executes nothing.
            var configProduct = products.FirstOrDefault(x => x.id == productInfo.ProductId);

            configProduct?.Execute();
        }

        public void Save()
        {
            purchasesData.Save();
        }
    }
}
