/*
 * Shows the end-of-run distance, enemy and total scores and counts them up in steps. Reset runs on
 * enable. The ping methods then step each value up over pingCount calls, the Add methods fold a
 * whole score into the total, and FinishValues jumps every text to its final value. Every method
 * reads the current scores from the gameplay score manager when it is called; the class enforces
 * no call order itself.
 */
using Core;
using Game.Core;
using Game.Core.Commands;
using Game.UI.Configs;
using SELNOMEX.Audio.API;

using UnityEngine;
using UnityEngine.UI;

using TMPro;
using DG.Tweening;
using Zenject;

namespace Game.UI.Panels
{
    public class MotivationSubpanel : MonoBehaviour
    {           
        [SerializeField] private HorizontalLayoutGroup totalScoreGroup;
        [SerializeField] private ParticleSystem totalScoreParticles;
        [SerializeField] private TextMeshProUGUI txtTotalScoreValue;
        [SerializeField] private TextMeshProUGUI txtDistanceScoreValue;
        [SerializeField] private TextMeshProUGUI txtEnemiesScoreValue;
        [SerializeField] private AudioClip addDistanceToTotalClip;
        [SerializeField] private AudioClip addEnemiesToTotalClip;
        [SerializeField] private AudioClip scoreBumpClip;
        [SerializeField] private Animator animator;
        [SerializeField] private GameObject btnSkipAnimation;
        [SerializeField] private float animationSkipSpeed;
        [SerializeField] private int pingCount;


        /// <summary>
        /// These are the running displayed values. They are floats so that rounded per-ping shares
        /// can be accumulated.
        /// </summary>
        private float totalScore;
        private float distanceScore;
        private float enemiesScore;
        private int distanceScorePings;
        private int enemiesScorePings;

        #region Unity callbacks

        /// <summary>
        /// Logs the window as shown and zeroes all counters and texts each time the panel is
        /// enabled, so a reused panel starts from zero.
        /// </summary>
        private void OnEnable()
        {
            Analytics.OnMotivationWindowShown(AnalyticsUtils.GetAnalyticsScoreData(GameplayCore.ScoreManager));
            Reset();
        }
        #endregion

        #region Public methods
       
        public void Reset()
        {
            distanceScorePings = 0;
            enemiesScorePings = 0;
            distanceScore = 0;
            enemiesScore = 0;
            totalScore = 0;

            txtTotalScoreValue.text = "0";
            txtDistanceScoreValue.text = "0";
            txtEnemiesScoreValue.text = "0";
        }

        private void RefreshTotalScore() 
        {
            txtTotalScoreValue.text = totalScore.ToString();
            
            // Simulate(0) resets the particle system before Play, so the burst restarts even if
            // the previous one is still running.
            totalScoreParticles.Simulate(0);
            totalScoreParticles.Play();

            // Resizes the layout at once to fit the new text width.
            LayoutRebuilder.ForceRebuildLayoutImmediate(txtTotalScoreValue.GetComponent<RectTransform>());
        }

        public void AddDistanceToTotalScore()
        {
            // Adds the full distance score in one step, independent of the pinged value. Calling
            // this twice counts the score twice.
            totalScore += GameplayCore.ScoreManager.DistanceScore;
            RefreshTotalScore();
            
            HAudio.Sound.Play(addDistanceToTotalClip);
        }

        public void AddEnemiesToTotalScore()
        {
            totalScore += GameplayCore.ScoreManager.EnemiesScore;
            RefreshTotalScore();
            
            HAudio.Sound.Play(addEnemiesToTotalClip);
        }

        public void PingDistanceScore()
        {
            // Each ping adds a rounded share of the score. With a score of 100 and pingCount 3,
            // the display reads 33, then 66, then snaps to exactly 100 on the third ping, so
            // rounding leftovers never stay on screen.
            distanceScore += Mathf.Round((float)GameplayCore.ScoreManager.DistanceScore / pingCount); 
            distanceScorePings += 1;
            if (distanceScorePings >= pingCount)
            {
                distanceScore = GameplayCore.ScoreManager.DistanceScore;
            }
            
            txtDistanceScoreValue.text = distanceScore.ToString();
            HAudio.Sound.Play(scoreBumpClip);
            
            LayoutRebuilder.ForceRebuildLayoutImmediate(txtDistanceScoreValue.GetComponent<RectTransform>());
        }
        
        public void PingEnemiesScore()
        {
            enemiesScore += Mathf.Round((float)GameplayCore.ScoreManager.EnemiesScore / pingCount);
            enemiesScorePings += 1;
            if (enemiesScorePings >= pingCount) 
            {
                enemiesScore = GameplayCore.ScoreManager.EnemiesScore;
            }

            txtEnemiesScoreValue.text = enemiesScore.ToString();
            HAudio.Sound.Play(scoreBumpClip);
        }

        /// <summary>
        /// Jumps to the final texts, with the total shown as distance plus enemies. The running
        /// fields are not changed.
        /// </summary>
        public void FinishValues()
        {
            // Set texts
            txtEnemiesScoreValue.text = GameplayCore.ScoreManager.EnemiesScore.ToString();
            txtDistanceScoreValue.text = GameplayCore.ScoreManager.DistanceScore.ToString();
            txtTotalScoreValue.text = (GameplayCore.ScoreManager.DistanceScore + GameplayCore.ScoreManager.EnemiesScore).ToString();

            // Play particle effect
            totalScoreParticles.Simulate(0);
            totalScoreParticles.Play();

            LayoutRebuilder.ForceRebuildLayoutImmediate(txtTotalScoreValue.GetComponent<RectTransform>());
        }

        #endregion
    }
}
