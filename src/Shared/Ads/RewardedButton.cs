using System;
using Core;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

namespace Shared.Ads
{
    /// <summary>
    /// A button that plays a rewarded video and grants the reward when it was watched to the end.
    /// It can be pressed only while a video is ready and AvailabilityCallback, if set, allows it.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class RewardedButton : MonoBehaviour
    {
        public Func<bool> AvailabilityCallback { get; set; }

        private Button button;
        private Action onReward;
        private Action onClick;
        private Analytics.PrizeAnalyticsData prizeData;
        private Analytics.VideoType videoType;

        private void Awake()
        {
            button = GetComponent<Button>();
            button.onClick.AddListener(OnClick);
        }

        private void Update()
        {
            button.interactable = RewardedAds.IsAdReady && (AvailabilityCallback == null || AvailabilityCallback());
        }

        public void SetRewardAction(Action rewardAction, Analytics.PrizeAnalyticsData prize, Analytics.VideoType type)
        {
            onReward = rewardAction;
            prizeData = prize;
            videoType = type;
        }

        public void SetOnClickAction(Action clickAction)
        {
            onClick = clickAction;
        }

        private void OnClick()
        {
            onClick?.Invoke();
            RewardedAds.ShowAd(
                () => Analytics.VideoStarted(RewardedAds.GetAdProviderName(), videoType, prizeData), OnAdEnd);
        }

        /// <summary>
        /// Only a video watched to the end grants the reward; one that wasn't shown reports nothing.
        /// </summary>
        private void OnAdEnd(ShowResult result)
        {
            if (result == ShowResult.Finished)
            {
                Analytics.VideoFinished(RewardedAds.GetAdProviderName(), videoType, prizeData);
                onReward?.Invoke();
            }
            else if (result == ShowResult.Skipped)
            {
                Analytics.VideoSkipped(RewardedAds.GetAdProviderName(), videoType, prizeData);
            }
        }
    }
}
