/*
 * Reports interstitial ad starts and ends to Analytics while this component is enabled. Each event
 * carries the current ad provider name and the interstitial video type.
 */
using FenteRa.Leveling.Api;
using Shared.Ads;
using UnityEngine;

namespace Core
{
    public class InterstitialAnalytics : MonoBehaviour
    {
        private void OnEnable()
        {
            // The handlers are subscribed in OnEnable and removed in OnDisable, so a disabled
            // component logs nothing.
            Shared.Ads.InterstitialAds.OnInterstitialAdStart += OnInterstitialStart;
            Shared.Ads.InterstitialAds.OnInterstitialAdEnd += OnInterstitialAnalyticsFinished;
        }

        private void OnInterstitialStart()
        {
            Analytics.VideoStarted(InterstitialAds.GetAdProviderName(), Analytics.VideoType.Interstitial, default);
        }

        /// <summary>
        /// The end event's flag picks the outcome: true logs a finished view and false logs a
        /// skipped one.
        /// </summary>
        private void OnInterstitialAnalyticsFinished(bool isCompleted)
        {
            if (isCompleted)
                Analytics.VideoFinished(InterstitialAds.GetAdProviderName(), Analytics.VideoType.Interstitial, default);
            else
                Analytics.VideoSkipped(InterstitialAds.GetAdProviderName(), Analytics.VideoType.Interstitial, default);
        }
        
        private void OnDisable()
        {
            Shared.Ads.InterstitialAds.OnInterstitialAdStart -= OnInterstitialStart;
            Shared.Ads.InterstitialAds.OnInterstitialAdEnd -= OnInterstitialAnalyticsFinished;
        }
    }
}
