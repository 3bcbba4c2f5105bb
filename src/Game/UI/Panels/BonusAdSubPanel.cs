/*
 * A summary step that offers a bonus reward for watching a rewarded ad. Each enable picks rewards
 * from config, lays out one view per reward and binds the ad button to ClaimReward. Claiming plays
 * one effect per reward, credits currency as each effect completes, and moves the summary on.
 * Disabling records whether the offer was taken; CanBeShown and the skip path read those
 * per-player streak counters to decide later showings.
 */
using System.Collections.Generic;
using System.Linq;
using Core;
using Core.Application;
using Core.Extensions;
using DG.Tweening;
using Game.PlayerProfile;
using Game.UI.Configs;
using FenteRa.Api;
using FenteRa.Currencies;
using Shared.Ads;
using UnityEngine;
using static Game.Core.GameplayCore;

namespace Game.UI.Panels {
    public class BonusAdSubPanel : SummarySubpanel {
        [SerializeField] private RewardedButton rewardedButton;

        [SerializeField] private Transform rewardsContainer;

        [SerializeField] private BonusAdReward rewardPrefab;
        [SerializeField] private GameObject skipButton;
        [SerializeField] private SummaryPanel summaryPanel;

        private List<Currency> reward;
        private List<Transform> rewardTransforms;
        private bool rewardClaimed;
        /// <summary>
        /// Set on enable and cleared after the streak update, so OnDisable counts each showing
        /// once.
        /// </summary>
        private bool hasShown;

        private Analytics.ScoreAnalyticsData scoreAnalyticsData;

        private BonusAdRewardsConfig rewardsConfig;


        private static PlayerAdsData AdsData => App.PlayerProfile.PlayerAdsData;

        private void Awake() {
            rewardsConfig = MApi.Utils.GetConfig<BonusAdRewardsConfig>();
        }

        private void OnEnable() {
            scoreAnalyticsData = AnalyticsUtils.GetAnalyticsScoreData(ScoreManager);
            hasShown = true;
            InitReward();
            // Built on every enable, after InitReward has picked the reward list.
            rewardedButton.SetRewardAction(ClaimReward, AnalyticsUtils.GeneratePrizeAnalyticsData(App.Economy, reward), Analytics.VideoType.RewardedBonus);
            Analytics.OnBonusWindowShown(AnalyticsUtils.GeneratePrizeAnalyticsData(App.Economy, reward), scoreAnalyticsData);
        }

        private void OnDisable() {
            if (!hasShown) {
                return;
            }

            // The streaks exclude each other: a claim extends the watched streak and clears the
            // discarded one, and a decline does the reverse.
            if (rewardClaimed) {
                AdsData.GamesInRowWithBonusAdDiscarded = 0;
                AdsData.GamesInRowWithBonusAdWatched++;
            } else {
                AdsData.GamesInRowWithBonusAdDiscarded++;
                AdsData.GamesInRowWithBonusAdWatched = 0;
            }

            Analytics.OnBonusClose(scoreAnalyticsData);
            hasShown = false;
        }

        private void InitReward() {
            // A fresh list on every enable; the views of the enable before are reused when there
            // are enough of them. Views are matched to rewards by index for ClaimReward.
            var views = rewardTransforms ?? new List<Transform>();
            rewardTransforms = new List<Transform>();

            reward = rewardsConfig.GetRewards();

            for (int i = 0; i < reward.Count; i++) {
                var view = views.Any() && views.Count >= reward.Count ? views[i].GetComponent<BonusAdReward>() : Instantiate(rewardPrefab, rewardsContainer);
                var currency = reward[i];
                view.SetText(currency.amount.ToString());
                view.SetImage(currency.id);
                rewardTransforms.Add(view.transform);
                view.gameObject.SetActive(true);
            }

            // ClaimReward hid the choices; they are offered again.
            rewardedButton.gameObject.SetActive(true);
            skipButton.SetActive(true);
            rewardsContainer.gameObject.SetActive(true);
            rewardClaimed = false;
        }

        private void ClaimReward() {
            rewardedButton.gameObject.SetActive(false);
            skipButton.SetActive(false);
            rewardsContainer.gameObject.SetActive(false);

            for (int i = 0; i < reward.Count; i++) {
                var currency = reward[i];
                var index = i;

                // Currency is credited in the effect's completion callback, not when the ad
                // finishes.
                App.UIEffectsManager.SpawnBonusCurrencyEffect(currency.id, currency.amount, rewardTransforms[i].position, () => {
                    MApi.Economy.AddCurrency(currency.id, currency.amount);

                    // The callback for the last index schedules NextPanel 0.75 seconds later; that
                    // callback is not necessarily the last to finish.
                    if (index == reward.Count - 1) {
                        DOVirtual.DelayedCall(.75f, () => { summaryPanel.NextPanel(); });
                    }
                });
            }

            rewardClaimed = true;
            Analytics.OnBonusGranted(AnalyticsUtils.GeneratePrizeAnalyticsData(App.Economy, reward), AnalyticsUtils.GetAnalyticsScoreData(ScoreManager));
        }

        public override bool CanBeShown() {
            // Example: with MaxBonusAdsInRow 3, a player who claimed the bonus in the last 3 games
            // is not offered it until the block counter in SkipBonusAd resets the streak.
            if (AdsData.GamesInRowWithBonusAdWatched >= MApi.Utils.GetConfig<AdsShowingConfig>().MaxBonusAdsInRow || !RewardedAds.IsAdReady) {
                return false;
            }

            return base.CanBeShown();
        }

        private void SkipBonusAd() {
            // Counts skips; once the count reaches BonusAdsBlockCount, all three streaks reset.
            // Example: with a block count of 2, the second skip sets the watched streak to 0, so
            // the panel can be offered again.
            AdsData.GamesInRowWithBonusAdBlocked++;

            if (AdsData.GamesInRowWithBonusAdBlocked >= MApi.Utils.GetConfig<AdsShowingConfig>().BonusAdsBlockCount) {
                AdsData.GamesInRowWithBonusAdDiscarded = 0;
                AdsData.GamesInRowWithBonusAdWatched = 0;
                AdsData.GamesInRowWithBonusAdBlocked = 0;
            }
        }

        public override void OnPanelSkipped() {
            base.OnPanelSkipped();
            SkipBonusAd();
        }
    }
}
