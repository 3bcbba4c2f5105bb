/*
 * Advances the session's distance each frame while the game is in Playing state with a living
 * player, and passes the running total to the score manager as the distance score.
 */
using Game.Core;
using Game.Core.Managers;
using Game.Score.Implementation;
using UnityEngine;

namespace Game.Distance
{
    public class DistanceCounter : MonoBehaviour
    {
        private GameStateController gameStateController;
        private ScoreManager scoreManager;
        private Session session;

        private void Awake()
        {
            session = GameplayCore.Session;
            gameStateController = GameplayCore.GameStateController;
            scoreManager = GameplayCore.ScoreManager;
        }

        private void Update()
        {
            if (gameStateController.State == GameState.Playing &&
                GameplayCore.ObjectManager.PlayerAgent != null &&
                GameplayCore.ObjectManager.PlayerAgent.IsAlive)
            {
                TickDistance();
            }
        }

        private void TickDistance()
        {
            session.Distance += GetDeltaDistance();
            scoreManager.SetDistanceScore(session.Distance);
        }

        private float GetDeltaDistance()
        {
            // Speed is per second, so a speed of 2 with a 0.016 s frame adds 0.032 to the
            // distance.
            return session.Speed * Time.deltaTime;
        }
    }
}
