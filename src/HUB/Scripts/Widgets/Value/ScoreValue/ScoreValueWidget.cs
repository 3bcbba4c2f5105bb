/*
 * Shows the score for the chosen scoreType from the gameplay score manager, set on enable and
 * after each score update.
 */
using Game.Core;
using Game.Score;
using Game.Score.Implementation;
using UnityEngine;

namespace HUB.Scripts.Widgets.Value.ScoreValue
{
    public class ScoreValueWidget : ValueWidget
    {
        public ScoreType scoreType;

        /// <summary>
        /// Read through GameplayCore on each access. If it is null at Awake, the widget never
        /// subscribes, and only an OnEnable with a manager present fills it.
        /// </summary>
        private ScoreManager ScoreManager => GameplayCore.ScoreManager;

        private void Awake()
        {
            if (ScoreManager != null)
            {
                ScoreManager.OnScoreUpdated += Refresh;
            }
        }

        private void OnDestroy()
        {
            if (ScoreManager != null)
            {
                ScoreManager.OnScoreUpdated -= Refresh;    
            }
        }

        private void OnEnable()
        {
            if (ScoreManager != null)
            {
                Refresh(0);
            }
        }

        /// <summary>
        /// The int from the event is ignored in favour of the score for scoreType.
        /// </summary>
        private void Refresh(int score)
        {
            SetValue(ScoreManager.GetScore(scoreType));
        }
    }
}
