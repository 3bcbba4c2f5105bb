/*
 * Holds the running round's figures, such as distance, currencies, experience, score and death
 * count, and derives the world's movement speed. Speed checks the game state, and in moving states
 * it evaluates a configured curve at score divided by the main gun's effective range. That value
 * is then multiplied by the boost factors, which are eased through a DOTween tween.
 */
using Game.Boosts;
using Game.Core.Managers;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace Game.Core
{
    public class Session
    {
        /// <summary>
        /// Fires with the new value on every SoftCurrency assignment, even when the value is
        /// unchanged.
        /// </summary>
        public UnityAction<float> OnSoftCurrencyChanged;

        private float speedMultiplier;
        private TweenerCore<float, float, FloatOptions> speedTween;

        public int killCount;

        public float Speed
        {
            get
            {
                if (GameplayCore.GameStateController.State == GameState.Portal ||
                    GameplayCore.GameStateController.State == GameState.Playing ||
                    GameplayCore.GameStateController.State == GameState.WorldEnding ||
                    GameplayCore.GameStateController.State == GameState.Counting)
                {
                    return GetFinalSpeed();
                }
                
                // Outside Portal, Playing, WorldEnding and Counting the speed is a flat 1.
                return 1;
            }
        }

        public float Distance { get; set; }
        public float TimeSinceStart { get; set; }

        private int softCurrency;
        public int SoftCurrency
        {
            get => softCurrency;

            set
            {
                softCurrency = value;
                OnSoftCurrencyChanged?.Invoke(value);
            }
        }

        public int HardCurrency { get; set; }
        public int Experience { get; set; }

        public int Score { get; set; }
        
        public int PlayerDeathCount { get; set; }

        private float GetSpeedMultipliers()
        {
            var target = GameplayCore.Boosts.GetValue(BoostType.Nitro);
            target *= GameplayCore.Boosts.GetValue(BoostType.Portal);

            // The tweened multiplier is returned rather than the target, so a boost change reaches
            // the speed over the following frames; differences of 0.01 or less start no new tween.
            if (Mathf.Abs(target - speedMultiplier) > 0.01)
            {
                // A running tween heading elsewhere is replaced by a 0.5 second ease-in toward the
                // new target, while the first change uses a 0.1 second tween with the default
                // ease.
                if (speedTween != null && Mathf.Abs(speedTween.endValue - target) > 0.01)
                {
                    speedTween.Kill();
                    speedTween = DOTween.To(() => speedMultiplier, x => speedMultiplier = x, target, 0.5f)
                        .SetEase(Ease.InQuad);
                }

                if (speedTween == null)
                {
                    speedTween = DOTween.To(() => speedMultiplier, x => speedMultiplier = x, target, 0.1f);
                }
            }

            return speedMultiplier;
        }

        private float GetFinalSpeed()
        {
            var range = global::Core.Application.App.TierUpgrade.CurrentLevelItem.GetMainGunData().effectiveRange;
            var score = GameplayCore.ScoreManager.TotalScore;
            var curve = global::Core.Application.App.GameConfig.SpeedScale;
            
            // Example: a score of 500 with an effective range of 1000 evaluates the curve at 0.5,
            // and the result is then scaled by the boost multiplier.
            var scale = (float)score / range;
            return curve.Evaluate(scale) * GetSpeedMultipliers();
        }
    }
}
