/*
 * Keeps a run's score in three parts, distance, bonus and enemies, and their sum is the total.
 * Every change goes through Update, which raises OnScoreUpdated with the total, copies it into the
 * session if there is one, and updates the stored highscore. Bonus and enemy points are scaled by
 * the score boost and the current tier's multiplier and added to their part. Distance points are
 * recomputed from the whole distance and replace the previous distance score.
 */
using System;
using Game.Boosts;
using Game.Configs;
using Game.Core;
using Game.Score.Config;
using Game.SpawnManagement;
using Game.Utils;
using ScoreValue = HUB.Scripts.Widgets.Value.ScoreValue;
using UnityEngine;
using UnityEngine.Events;

namespace Game.Score.Implementation
{
    public class ScoreManager
    {
        private const string HIGH_SCORE = "new_highscore";
        
        private readonly ScoreConfig config;
        private readonly Session session;

        /// <summary>
        /// Set the first time the total beats the stored best. Nothing here clears it, not even
        /// ResetScore, so one ScoreManager shows the message at most once.
        /// </summary>
        private bool highScoreShowed;

        public UnityAction<int> OnScoreUpdated { get; set; }
        public int TotalScore => DistanceScore + BonusScore + EnemiesScore;

        public int DistanceScore { get; private set; }
        public int BonusScore { get; private set; }
        public int EnemiesScore { get; private set; }

        /// <summary>
        /// Combines the Score boost value with the tier multiplier. GetPointsToAdd uses it for
        /// bonus points as well as enemy points.
        /// </summary>
        private float EnemyScoreMultipler => GameplayCore.Boosts.GetValue(BoostType.Score) * global::Core.Application.App.TierUpgrade.CurrentLevelItem.scoreMultiplier;
        private float DistanceScoreMultipler => global::Core.Application.App.TierUpgrade.CurrentLevelItem.scoreMultiplier;
        
        public ScoreManager(ScoreConfig config, Session session)
        {
            this.config = config;
            this.session = session;
        }

        public void AddBonus(int points)
        {
            BonusScore += GetPointsToAdd(points);
            Update();
        }

        public void AddEnemiesScore(int points, out int pointsResult)
        {
            pointsResult = GetPointsToAdd(points);
            EnemiesScore += pointsResult;
            Update();
        }
        public void AddEnemiesScore(int points)
        {
            AddEnemiesScore(points, out _);
        }

        public void SetDistanceScore(float distance)
        {
            // Example: a distance of 123.7 with tier multiplier 2 and factor 0.5 gives 123.7,
            // which the cast cuts down to 123.
            DistanceScore = (int)(distance * DistanceScoreMultipler * config.distanceToPointsFactor);
            Update();
        }

        public void ResetScore()
        {
            DistanceScore = 0;
            BonusScore = 0;
            EnemiesScore = 0;

            Update();
        }

        public int GetScore(ScoreValue.ScoreType scoreType)
        {
            switch (scoreType)
            {
                case ScoreValue.ScoreType.BonusScore:
                    return BonusScore;
                case ScoreValue.ScoreType.DistanceScore:
                    return DistanceScore;
                case ScoreValue.ScoreType.EnemiesScore:
                    return EnemiesScore;
                default:
                    return TotalScore;
            }
        }
        
        /// <summary>
        /// Rounds the scaled points with MathfUtils.Round, passing 1, then clamps the result at 0,
        /// so added points never lower a score.
        /// </summary>
        private int GetPointsToAdd(float points) => Mathf.Max(0, MathfUtils.Round(points * EnemyScoreMultipler, 1));

        private void Update()
        {
            OnScoreUpdated?.Invoke(TotalScore);
            
            // A null session is allowed; the total then reaches only the listeners and the
            // highscore.
            if (session != null)
            {
                session.Score = TotalScore;    
            }
            SetHighscore();
        }

        private void SetHighscore()
        {
            var highscore = global::Core.Application.App.PlayerProfile.Highscore;
            
            // The first time the score passes the stored best, it is stored and announced; later
            // updates keep storing it.
            if (TotalScore > highscore)
            {
                if (!highScoreShowed)
                {
                    highScoreShowed = true;
                    global::Core.Application.App.PlayerProfile.Highscore = TotalScore;
                    // When the previous best was 0, the new score is stored but the highscore
                    // message is not shown.
                    if (Math.Abs(highscore) < 0.01f) return;
                    GameplayCore.EffectsController.TextInfos.ShowInfo(HIGH_SCORE, TextInfoType.Neutral);
                }
                else
                {
                    global::Core.Application.App.PlayerProfile.Highscore = TotalScore;
                }
            }
        }
    }
}
