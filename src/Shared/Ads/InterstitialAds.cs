using System;
using UnityEngine.Advertisements;

namespace Shared.Ads
{
    /// <summary>
    /// Interstitial videos from Unity Ads.
    /// </summary>
    public static class InterstitialAds
    {
        private const string PLACEMENT_ID = "video";

        public static event Action OnInterstitialAdStart;
        /// <summary>
        /// Gets whether the ad was watched to the end.
        /// </summary>
        public static event Action<bool> OnInterstitialAdEnd;

        public static string GetAdProviderName() => "unity_ads";

        /// <summary>
        /// Shows an ad if one is ready; onComplete runs when it ends, or at once when none was
        /// shown.
        /// </summary>
        public static void ShowAd(Action onComplete)
        {
            if (!Advertisement.IsReady(PLACEMENT_ID))
            {
                onComplete?.Invoke();
                return;
            }

            OnInterstitialAdStart?.Invoke();
            Advertisement.Show(PLACEMENT_ID, new ShowOptions
            {
                resultCallback = result =>
                {
                    OnInterstitialAdEnd?.Invoke(result == ShowResult.Finished);
                    onComplete?.Invoke();
                }
            });
        }
    }
}
