/*
 * Shows the total score in a text field, subscribing to the gameplay ScoreManager's update
 * callback in Awake and removing it in OnDestroy.
 */
using TMPro;
using UnityEngine;

namespace Game.Score.Implementation
{
    public class ScoreView : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI scoreField;

        private ScoreManager scoreManager;
        
        private void Awake()
        {
            // The manager is cached so that OnDestroy unsubscribes from the same instance it
            // subscribed to.
            scoreManager = Core.GameplayCore.ScoreManager;
            scoreManager.OnScoreUpdated += UpdateScore;
        }

        private void OnDestroy()
        {
            scoreManager.OnScoreUpdated -= UpdateScore;
        }

        private void UpdateScore(int score)
        {
            scoreField.text = score.ToString();
        }
    }
}
