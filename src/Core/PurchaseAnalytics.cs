/*
 * Turns shop purchase signals from the SignalBus into Analytics events, each carrying the product
 * id and the price in cents. The Iap events are attributed to the shop purchase window. Attempts,
 * failures and successes each have a handler. Failures split into cancelled and failed. Successes
 * split by transaction type into buy and restore paths, and restores split further by platform.
 * Subscriptions are made in Start and removed in OnDestroy.
 */
using System;
using FenteRa.Leveling.Api;
using FenteRa.Leveling.Implementation.Signals;
using FenteRa.Shop.Signals;
using SELNOMEX.Purchases.API.Data;
using UnityEngine;
using Zenject;

namespace Core
{
    public class PurchaseAnalytics : MonoBehaviour
    {
        [Inject] private SignalBus signalBus;
        
        private void Start()
        {
            signalBus.Subscribe<OnPurchaseFailureSignal>(OnPurchaseFailure);
            signalBus.Subscribe<OnPurchaseInitSignal>(OnPurchaseInit);
            signalBus.Subscribe<OnPurchaseSuccessSignal>(OnPurchaseSuccess);
            signalBus.Subscribe<OnRestoreFailureSignal>(OnRestoreFailure);
        }

        private void OnPurchaseFailure(OnPurchaseFailureSignal signal)
        {
            // Only a user cancel counts as cancelled; every other failure type is logged as
            // failed.
            if (signal.failureType == PurchaseFailureType.UserCancelled)
            {
                Analytics.IapCancelled(signal.productInfo.ProductId,
                    signal.productInfo.PriceInCents, Analytics.PurchaseWindow.Shop);
                
                return;
            }
            
            Analytics.IapFailed(signal.productInfo.ProductId, 
                signal.productInfo.PriceInCents, Analytics.PurchaseWindow.Shop);
        }

        private void OnPurchaseInit(OnPurchaseInitSignal signal)
        {
            Analytics.IapAttempt(signal.productInfo.ProductId, 
                signal.productInfo.PriceInCents, Analytics.PurchaseWindow.Shop);
        }

        private void OnPurchaseSuccess(OnPurchaseSuccessSignal signal)
        {
            if (signal.transactionType == TransactionType.Restore)
            {
                OnRestoreSuccess(signal);
                
                return;
            }

            // Transaction types other than Restore and Buy produce no event.
            if (signal.transactionType == TransactionType.Buy)
                OnBuySuccess(signal);
        }

        private static void OnRestoreSuccess(OnPurchaseSuccessSignal signal)
        {
            // Restores are logged only on Android and iPhone players; on any other platform, such
            // as the editor, nothing is sent.
            if (UnityEngine.Application.platform == RuntimePlatform.Android)
            {
                Analytics.GpRestoreCompleted(signal.productInfo.ProductId, signal.productInfo.PriceInCents);
                return;
            }
            
            if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Analytics.IosRestoreCompleted(signal.productInfo.ProductId, signal.productInfo.PriceInCents);

                // Application here is not UnityEngine.Application, which is why the platform
                // checks above spell out the namespace. The flag is stored on the player profile's
                // analytics data.
                Application.App.PlayerProfile.AnalyticsData.IsPurchaseRestoredIos = true;
            }
        }

        private static void OnBuySuccess(OnPurchaseSuccessSignal signal)
        {
            Analytics.IapCompleted(signal.productInfo.ProductId,
                signal.productInfo.PriceInCents, Analytics.PurchaseWindow.Shop);
            // A successful buy sends two events: the completed-purchase event and a second
            // purchase event that takes only the price.
            Analytics.AppsFlyerPurchase(
                signal.productInfo.PriceInCents);
        }

        private void OnRestoreFailure(OnRestoreFailureSignal signal)
        {
            // Unlike a successful restore, a failed restore is not split by platform.
            Analytics.IosRestoreFailed();
        }

        private void OnDestroy()
        {
            signalBus.Unsubscribe<OnPurchaseFailureSignal>(OnPurchaseFailure);
            signalBus.Unsubscribe<OnPurchaseInitSignal>(OnPurchaseInit);
            signalBus.Unsubscribe<OnPurchaseSuccessSignal>(OnPurchaseSuccess);
            signalBus.Unsubscribe<OnRestoreFailureSignal>(OnRestoreFailure);
        }
    }
}
