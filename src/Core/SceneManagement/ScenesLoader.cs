using UnityEngine.SceneManagement;

namespace Core.SceneManagement
{
    /// <summary>
    /// Switches between the hub (menu) scene and the gameplay scene.
    /// </summary>
    public static class ScenesLoader
    {
        public const string HubScene = "Hub";
        public const string GameplayScene = "Gameplay";

        public static bool IsGameplayScene => SceneManager.GetActiveScene().name == GameplayScene;

        public static void LoadGameplay()
        {
            SceneManager.LoadScene(GameplayScene);
        }

        /// <summary>
        /// Loads the hub unless it is already the active scene.
        /// </summary>
        public static void TryLoadHub()
        {
            if (SceneManager.GetActiveScene().name != HubScene)
            {
                SceneManager.LoadScene(HubScene);
            }
        }
    }
}
