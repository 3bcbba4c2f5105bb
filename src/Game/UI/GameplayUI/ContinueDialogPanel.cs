/*
 * Offers the player a timed chance to resume after losing, paid with currency or with a rewarded
 * ad; otherwise the gameplay ends. OnActivate decides eligibility and which button shows. The
 * countdown runs only after StartTimer creates a timer; Update then updates the label and plays a
 * sound each whole second, and ends the game when the timer finishes. Paying, watching and
 * skipping all route to GameStateController.
 */
using Core;
using Core.Application;
using Game.UI.Configs;
using Game.Utils;
using FenteRa.Api;
using HUB.Scripts.Widgets;
using HUB.Scripts.Widgets.Value;
using SELNOMEX.Audio.API;
using DG.Tweening;
using Game.PlayerProfile;
using Shared.Ads;
using Shared.WindowSystem;
using UnityEngine;
using UnityEngine.UI;
using static Game.Core.GameplayCore;

namespace Game.UI.GameplayUI {
    public class ContinueDialogPanel : PanelBase {
        [SerializeField] private ValueWidget timerLabel;
        [SerializeField] private TextWithSprite costLabel;
        [SerializeField] private Button continueButton;
        [SerializeField] private RewardedButton continueAdButton;
        [SerializeField] private Button skipButton;

        [SerializeField] private ContinueDialogConfig config;

        [SerializeField] private AudioClip clipCountDown;
        [SerializeField] private AudioClip clipTransition;
        [SerializeField] private AudioClip clipShow1;
        [SerializeField] private AudioClip clipShow2;
        [SerializeField] private float showClip1Delay;
        [SerializeField] private float showClip2Delay;
        
        /// <summary>
        /// Null until StartTimer runs and again after deactivation; Update does nothing while it is
        /// null.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// Last whole second shown, so the label and tick sound change only when the second
        /// changes.
        /// </summary>
        private int currentTimerValue;
        /// <summary>
        /// Set in OnActivate and reused on skip, so skip analytics match the offer that was shown.
        /// </summary>
        private Analytics.ContinueType analyticsContinueType;

        protected override void Awake() {
            base.Awake();
            continueButton.onClick.AddListener(TryToContinueForCurrency);
            continueAdButton.SetRewardAction(ContinueForAd, default(Analytics.PrizeAnalyticsData), Analytics.VideoType.RewardedContinue);
            skipButton.onClick.AddListener(SkipContinue);
        }

        protected override void OnActivate() {
            bool hasEnoughMoneyToContinue = App.Economy.HasEnough(MApi.Gameplay.GetContinueData());

            // An ineligible player never sees the offer; the game ends at once.
            if (!CanContinue(hasEnoughMoneyToContinue)) {
                EndGame();
                return;
            }

            analyticsContinueType = GetAnalyticsType(hasEnoughMoneyToContinue);
            Analytics.ContinueShown(analyticsContinueType , AnalyticsUtils.GetAnalyticsScoreData(ScoreManager));
            costLabel.SetTextValue(MApi.Gameplay.GetContinueData().amount.ToString());
            timerLabel.SetValue(config.ContinueTime);
            // Exactly one continue button is active: currency when affordable, ad otherwise.
            continueButton.gameObject.SetActive(hasEnoughMoneyToContinue);
            continueAdButton.gameObject.SetActive(!hasEnoughMoneyToContinue);
            DOVirtual.DelayedCall(showClip1Delay, () => { HAudio.Sound.Play(clipShow1, 1f); });
            DOVirtual.DelayedCall(showClip2Delay, () => { HAudio.Sound.Play(clipShow2, 1f); });
        }

        /// <summary>
        /// Needs more than GameplaysCountToEnableContinue games played, then either enough currency
        /// or, at most on the first death, a ready ad. Example: threshold 2, 3 games and no
        /// currency passes on death 1 with an ad loaded and fails on death 2.
        /// </summary>
        private bool CanContinue(bool hasEnoughMoneyToContinue) {
            return App.PlayerProfile.AnalyticsData.GamesCount > config.GameplaysCountToEnableContinue &&
                (hasEnoughMoneyToContinue || (Session.PlayerDeathCount <= 1 && RewardedAds.IsAdReady));
        }

        private static Analytics.ContinueType GetAnalyticsType(bool hasEnoughMoneyToContinue) {
            return hasEnoughMoneyToContinue ? Analytics.ContinueType.Hc : Analytics.ContinueType.Ad;
        }

        protected override void OnDeactivate() {
            base.OnDeactivate();
            timer = null;
        }

        protected override void OnDestroy() {
            base.OnDestroy();
            continueButton.onClick.RemoveListener(TryToContinueForCurrency);
            skipButton.onClick.RemoveListener(SkipContinue);
        }

        /// <summary>
        /// Starts the countdown from the full ContinueTime; without this call the panel has no
        /// timeout.
        /// </summary>
        public void StartTimer() {
            timer = new Timer();
            timer.Start(config.ContinueTime);
        }

        private void TryToContinueForCurrency() {
            Analytics.ContinueClicked(MApi.Gameplay.GetContinueData().amount, Analytics.ContinueType.Hc, AnalyticsUtils.GetAnalyticsScoreData(ScoreManager));

            // TryContinue does the charge; on failure the panel stays open and only a log line is
            // written.
            if (MApi.Gameplay.TryContinue()) {
                ContinueGame();
            } else {
                Debug.Log("Insufficient founds");
            }
        }

        private void ContinueForAd() {
            Analytics.ContinueClicked(0, Analytics.ContinueType.Ad, AnalyticsUtils.GetAnalyticsScoreData(ScoreManager));
            ContinueGame();
        }

        private void Update() {
            if (timer == null) {
                return;
            }

            // Truncated toward zero: with ContinueTime 5 and progression 0.3, 3.5 seconds remain
            // and 3 is shown.
            var timeInSeconds = (int)GetTimeLeft();

            if (!timer.Finished && currentTimerValue != timeInSeconds) {
                currentTimerValue = timeInSeconds;
                timerLabel.SetValue(currentTimerValue);

                // The final second plays the transition clip instead of the quieter tick.
                if (timeInSeconds == 0) {
                    HAudio.Sound.Play(clipTransition, 1f);
                } else {
                    HAudio.Sound.Play(clipCountDown, 0.15f);
                }
            } else if (timer.Finished) {
                EndGame();
            }
        }

        private void ContinueGame() {
            GameStateController.Continue();
        }

        private void SkipContinue() {
            Analytics.ContinueSkipped(analyticsContinueType, AnalyticsUtils.GetAnalyticsScoreData(ScoreManager));
            
            EndGame();
        }

        private void EndGame() {
            GameStateController.EndGameplay();
        }

        /// <summary>
        /// Remaining seconds as the unspent share of ContinueTime, taking progression to run from 0
        /// to 1.
        /// </summary>
        private float GetTimeLeft() {
            return config.ContinueTime * (1f - timer.GetProgressionPercentage());
        }
    }
}
