/*
 * Summary subpanel that animates experience gain and level-ups while counting the total score
 * down. It also offers a rewarded video that doubles the session soft currency, and finally moves
 * the session currencies into the economy before advancing the summary panel. FillProgressBar is a
 * coroutine that makes one pass per level reached: it fills the bar, plays level-up effects, adds
 * experience and waits for any level reward popup. It shares the levelRewardShowed and
 * progressTweenPlaying flags with the reward handler and the bar tween callback.
 */
using Core;
using Core.Application;
using Game.Core;
using Game.UI.Configs;
using Game.Utils;
using FenteRa.Leveling.Api;
using FenteRa.Leveling.Implementation.Signals;
using SELNOMEX.Audio.API;
using SELNOMEX.Utils;
using SELNOMEX.Utils.Configs.API;

using CurrencyTranslation = Shared.CurrencyTranslation;
using Shared.Ads;
using Shared.UI;
using Shared.WindowSystem.Popups;

using DG.Tweening;
using FenteRa.Api;
using HUB.Scripts.UIEffects;
using SELNOMEX.Utils.Extensions;
using Sirenix.OdinInspector;
using TMPro;


using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Game.UI.Panels
{
    public class ProgressSubpanel : SummarySubpanel
    {
        private static readonly int animShow = Animator.StringToHash("progerss-show-in");
        private static readonly int animHide = Animator.StringToHash("progress-hide");

        [SerializeField] private ParticleSystem expLoopParticles;
        [SerializeField] private ParticleSystem expExplosionParticles;

        [SerializeField] private Button btnWatchAds;
        [SerializeField] private Button btnExit;
        
        [SerializeField] private TextMeshProUGUI txtLevelValue;
        [SerializeField] private TextMeshProUGUI txtSoftCurrencyValue;
        [SerializeField] private TextMeshProUGUI txtHardCurrencyValue;

        [SerializeField] private TextMeshProUGUI txtExpirence;

        [SerializeField] private AnimatedProgress progressBar;

        [SerializeField] private Animator animator;

        [SerializeField] private SummaryPanel summaryPanel;

        [SerializeField] private FlyingParticle flyingParticle;
        [SerializeField] private UIAnimSequence softCurrencySequence;

        [SerializeField] private ParticleSystem starProgressParticles;
        [SerializeField] private Transform motivationTransform;

        // Score
        [SerializeField] private TextMeshProUGUI txtTotalScoreValue;
        [SerializeField] private MotivationSubpanel motivationSubpanel;

        [SerializeField] private AudioClip clipLevelUp;
        [SerializeField] private AudioClip clipLevelUpExplosion;
        [SerializeField] private AudioClip clipSwoosh;

        [SerializeField] private string rewardPopupTitle;

        [SerializeField] private RewardedButton rewardedButton;
        
        [Inject] private SignalBus signalBus;

        /// <summary>
        /// Set once the rewarded video pays out. It makes the button's availability callback report
        /// unavailable and suppresses the skipped analytics on disable.
        /// </summary>
        private bool isRewardBonusClaimed;
        /// <summary>
        /// Cleared when a level reward signal opens a popup and set again when that popup closes.
        /// The fill coroutine waits on it after each level-up.
        /// </summary>
        private bool levelRewardShowed;
        /// <summary>
        /// True while the bar tween runs. The tween's completion callback clears it, which releases
        /// the coroutine's wait loop.
        /// </summary>
        private bool progressTweenPlaying;
        private Session session => GameplayCore.Session;

        private Analytics.ScoreAnalyticsData scoreCached;

        /// <summary>
        /// The prize data given to SetRewardAction is computed once here, from the soft currency at
        /// Awake time. Click analytics recompute it on every click.
        /// </summary>
        private void Awake()
        {
            rewardedButton.SetRewardAction(OnRewarded, GetPrizeData(), Analytics.VideoType.RewardedDouble);
            rewardedButton.SetOnClickAction(() => { Analytics.OnDoubleCashClicked(GetPrizeData()); });
            rewardedButton.AvailabilityCallback = () => !isRewardBonusClaimed;
        }

        private void OnEnable()
        {
            // Pairing subscribe in OnEnable with unsubscribe in OnDisable keeps the reward handler
            // active only while the panel is shown.
            signalBus.Subscribe<OnLevelingRewardClaimedSignal>(OnLevelReward);

            Reset();

            // Cached on enable so the close analytics report the scores as they were when the
            // panel opened.
            scoreCached = AnalyticsUtils.GetAnalyticsScoreData(GameplayCore.ScoreManager);
            
            starProgressParticles.Stop();
        }

        private void OnDisable()
        {
            signalBus.Unsubscribe<OnLevelingRewardClaimedSignal>(OnLevelReward);
            if (!isRewardBonusClaimed)
            {
                Analytics.OnDoubleCashSkipped(GetPrizeData());
            }

            Analytics.OnSummaryClose(scoreCached);
        }

        #region Public methods
        public void Reset()
        {
            expLoopParticles.Stop();
            expExplosionParticles.Stop();
            txtSoftCurrencyValue.text = string.Empty;
            txtHardCurrencyValue.text = string.Empty;

            // Shows leveling progress before any session experience is added.
            progressBar.Set(MApi.Leveling.GetPlayerLevelingProgress());
        }

        public void PlayProgressAnimation() => CoroutineManager.StartCoroutine(FillProgressBar());
        /// <summary>
        /// During the first 80% of the show-in state, this jumps the animation to 80% and fills in
        /// the final score texts. Later, it completes the progress bar animation instead.
        /// </summary>
        public void Skip()
        {
            var stateInfo = animator.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.IsName("Base.progerss-show-in") && stateInfo.normalizedTime < 0.8f)
            {
                animator.Play(animShow, 0, 0.8f);
                motivationSubpanel.FinishValues();
            }
            else
            {
                progressBar.CompleteAnimation();
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Each loop pass covers at most one level. For example, with 120 session exp, 50 current
        /// exp and a threshold of 100, the first pass levels up and consumes 50, and the next pass
        /// handles the remaining 70.
        /// </summary>
        private IEnumerator FillProgressBar()
        {
            var totalScore = GameplayCore.ScoreManager.TotalScore;

            var sessionExp = GameplayCore.Session.Experience;
            // totalExp is fixed at the start. gainedLevels is how many levels it will raise, used
            // to split the score countdown.
            var totalExp = sessionExp + MApi.Leveling.GetCurrentExperience();
            var currentLevel = MApi.Leveling.GetCurrentLevel();
            var gainedLevels = MApi.Leveling.GetLevelForExpirence(totalExp) - currentLevel;

            var scoreValue = totalScore;
            
            while (sessionExp > 0)
            {
                float currentExp = MApi.Leveling.GetCurrentExperience();
                float currentMaxExp = MApi.Leveling.GetExperienceThresholdForNextLevel();
                
                float fromProgressValue = MApi.Leveling.GetPlayerLevelingProgress();
                float toProgressValue = MApi.Leveling.GetPlayerLevelingProgress(totalExp);

                bool levelIncreased = sessionExp + currentExp >= currentMaxExp;
                bool isMaxLevel = MApi.Leveling.IsMaxLevel();
                // On a level-up the score tweens down by one share of what is left per level still
                // to gain; with total 900 and two levels gained the targets are 600, then 300. The
                // last pass goes to 0.
                int endScoreValue = levelIncreased ? scoreValue - scoreValue / (gainedLevels + 1) : 0;

                // Score tween
                var scoreTween = DOTween.To(() => scoreValue, x => scoreValue = x, endScoreValue, 2.5f);
                scoreTween.onUpdate = () =>
                {
                    txtTotalScoreValue.text = scoreValue.ToString();
                };

                // Shows accumulated total experience over this level's threshold; hidden at max
                // level.
                txtExpirence.text = $"{totalExp}/{currentMaxExp}";
                txtExpirence.gameObject.SetActive(!isMaxLevel);

                // Setting the flag here means the later wait blocks only if a reward signal
                // arrives after this point and clears it.
                levelRewardShowed = true;
                progressTweenPlaying = true;

                // At max level the coroutine stops here, adds no experience and skips the closing
                // lines.
                if (isMaxLevel)
                {
                    animator.SetBool("progress-finished", true);
                    yield break;
                }
                else
                {
                    expLoopParticles.Play();
                    starProgressParticles.Play();

                    motivationTransform.DOShakeRotation(3, 5f);

                    progressBar.Set(fromProgressValue, toProgressValue, () =>
                    {
                        progressTweenPlaying = false;
                    });
                }

                while (progressTweenPlaying)
                {
                    yield return null;
                }

                // Completing the score tween makes the text show this pass's target even if the
                // bar finished first.
                scoreTween.Complete();
                expLoopParticles.Stop();
                starProgressParticles.Stop();

                if (levelIncreased) // if level increased
                {
                    // The level-up sequence fades the bar out, plays the explosion and a delayed
                    // level-up sound, and punches the level text. It then resets the bar to zero
                    // and fades it back in; these waits use unscaled real time.
                    progressBar.Fade(false);

                    yield return new WaitForSecondsRealtime(1f);
                    HAudio.Sound.Play(clipLevelUpExplosion);
                    DOVirtual.DelayedCall(.4f, () => HAudio.Sound.Play(clipLevelUp));

                    txtLevelValue.transform.DOPunchScale(new Vector3(.5f, .5f, 0), .5f);
                    // Shows current level + 1 because this level's experience is added only after
                    // this block. The addition is numeric before the empty string turns it into
                    // text.
                    txtLevelValue.text = MApi.Leveling.GetCurrentLevel() + 1 + "";

                    expExplosionParticles.Simulate(0);
                    expExplosionParticles.Play();

                    yield return new WaitForSecondsRealtime(.5f);

                    progressBar.Set(0);

                    progressBar.Fade(true);
                    yield return new WaitForSecondsRealtime(.2f);
                }

                int expGained = 0;
                if (levelIncreased)
                {
                    // On a level-up, only the experience missing to reach the threshold is
                    // consumed and the rest carries into the next pass. Otherwise all remaining
                    // experience is used, which ends the loop.
                    expGained = (int)currentMaxExp - (int)currentExp;
                    sessionExp -= expGained;
                }
                else
                {
                    expGained = sessionExp;
                    sessionExp -= expGained;
                }

                // Clamping keeps the added amount between 0 and this level's threshold.
                MApi.Leveling.AddExperience(Mathf.Clamp(expGained, 0, currentMaxExp));

                // Waits until the level reward popup has been closed, which is reported by the
                // OnLevelReward callback; a level without a reward queues no popup and is not
                // waited for. The & is a non-short-circuit AND, so both sides are
                // always evaluated.
                while (!levelRewardShowed & levelIncreased)
                {
                    yield return null;
                }

                yield return new WaitForSecondsRealtime(.2f);

                gainedLevels--;
            }
            
            animator.SetBool("progress-finished", true);
            btnExit.enabled = true;
        }

        public void SetSoftCurrency()
        {
            txtSoftCurrencyValue.text = GameplayCore.Session.SoftCurrency.ToString();
        }

        public void SetHardCurrency()
        {
            txtHardCurrencyValue.text = GameplayCore.Session.HardCurrency.ToString();
        }

        public void PlaySwooshSound()
        {
            HAudio.Sound.Play(clipSwoosh);
        }

        /// <summary>
        /// Opens the level reward popup for the claimed reward. levelRewardShowed stays false until
        /// the popup's close callback runs, which holds the fill coroutine.
        /// </summary>
        private void OnLevelReward(OnLevelingRewardClaimedSignal signal)
        {
            levelRewardShowed = false;
            Singleton<PopUpsManager>.Instance.ShowLevelUpRewardPopup(
                new List<LevelingRewardData> { signal.levelingReward }, rewardPopupTitle,
                () => { levelRewardShowed = true; });
        }

        #endregion
        
        [Button("OnRewardedVideoWatched")]
        private void OnRewarded()
        {
            isRewardBonusClaimed = true;
            rewardedButton.gameObject.SetActive(false);

            // Doubles the session soft currency. The exit button stays non-interactable until the
            // flying particle finishes and starts the currency sequence.
            session.SoftCurrency += session.SoftCurrency;
            btnExit.interactable = false;
            
            flyingParticle.Show(flyingParticle.transform.position, () =>
            {
                softCurrencySequence.StartSeq();
                btnExit.interactable = true;
            });
        }

        /// <summary>
        /// The currency is added to the economy only inside the callback passed to the effect, not
        /// when the effect is spawned.
        /// </summary>
        private void TryAddCurrency(int amount, CurrencyTranslation.CurrencyType type, Vector3 position)
        {
            var info = App.Economy.GetCurrency(type);
            
            App.UIEffectsManager.SpawnBonusCurrencyEffect(info.id, amount, position, () =>
            {
                App.Economy.AddCurrency(type, amount);
            });
        }

        private Analytics.PrizeAnalyticsData GetPrizeData() => AnalyticsUtils.GeneratePrizeAnalyticsData(CurrencyTranslation.CurrencyType.SoftCurrency, session.SoftCurrency);

        [Button("Add Session Currency")]
        public void CollectSessionCurrencies()
        {
            btnWatchAds.gameObject.SetActive(false);
            btnExit.gameObject.SetActive(false);
            txtSoftCurrencyValue.transform.parent.gameObject.SetActive(false);
            txtHardCurrencyValue.transform.parent.gameObject.SetActive(false);

            // If either currency is positive, both are added (even one that is zero) and the panel
            // advances after a fixed 1.8 second delay. With no currency, it advances at once.
            if (GameplayCore.Session.SoftCurrency > 0 || GameplayCore.Session.HardCurrency > 0)
            {
                TryAddCurrency(GameplayCore.Session.SoftCurrency, CurrencyTranslation.CurrencyType.SoftCurrency,
                    txtSoftCurrencyValue.transform.position);
                TryAddCurrency(GameplayCore.Session.HardCurrency, CurrencyTranslation.CurrencyType.HardCurrency,
                    txtHardCurrencyValue.transform.position);
                DOVirtual.DelayedCall(1.8f, () => summaryPanel.NextPanel());
            }
            else
            {
                summaryPanel.NextPanel();
            }
        }
    }
}
