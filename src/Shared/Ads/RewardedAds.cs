using System;
using UnityEngine.Advertisements;

namespace Shared.Ads
{
    /// <summary>
    /// Rewarded videos from Unity Ads.
    /// </summary>
    public static class RewardedAds
    {
        private const string PLACEMENT_ID = "rewardedVideo";

        public static event Action OnRewardedAdStart;
        public static event Action OnRewardedAdEnd;

        public static bool IsAdReady => Advertisement.IsReady(PLACEMENT_ID);

        public static string GetAdProviderName() => "unity_ads";

        /// <summary>
        /// Shows a video: onStart runs as it starts and onEnd gets how it ended, at once with Failed
        /// when none is ready.
        /// </summary>
        public static void ShowAd(Action onStart, Action<ShowResult> onEnd)
        {
            if (!IsAdReady)
            {
                onEnd(ShowResult.Failed);
                return;
            }

            OnRewardedAdStart?.Invoke();
            onStart();
            Advertisement.Show(PLACEMENT_ID, new ShowOptions
            {
                resultCallback = result =>
                {
                    OnRewardedAdEnd?.Invoke();
                    onEnd(result);
                }
            });
        }
    }
}
