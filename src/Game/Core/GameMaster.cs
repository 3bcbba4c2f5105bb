/*
 * Bootstraps a gameplay round: it spawns the player from the configured agent and start position,
 * starts gameplay on the first frame, and asks the state controller to continue whenever a player
 * agent dies.
 */
using Game.Agents.Player;
using Game.Configs;
using Game.Core.Managers;
using UnityEngine;

namespace Game.Core
{
    public class GameMaster : MonoBehaviour
    {
        private GameStateController gameStateController;

        private void Awake()
        {
            gameStateController = GameplayCore.GameStateController;
            PlayerAgent.OnPlayerDied += HandlePlayerDeath;
            // Spawning in Awake means the player already exists when this object's Start calls
            // StartGameplay.
            SpawnPlayer();
        }

        private void Start()
        {
            gameStateController.StartGameplay();
        }

        private void OnDestroy()
        {
            PlayerAgent.OnPlayerDied -= HandlePlayerDeath;
        }

        private void HandlePlayerDeath(PlayerAgent player)
        {
            gameStateController.TryToContinue();
        }

        public static void SpawnPlayer()
        {
            GameplayCore.Spawner.SpawnTrackObject<PlayerAgent>(
                GameplayCore.PlayerConfig,
                GameplayCore.GameConfig.PlayerPosition
            );
        }
    }
}
