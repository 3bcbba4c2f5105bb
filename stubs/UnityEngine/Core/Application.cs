// Stands in for UnityEngine.Application: data folder (env GAME_DATA_DIR, default ~/.local/share/lane-shooter), platform, Quit.
using System;
using System.IO;

namespace UnityEngine
{
    public partial class Application
    {
        public static string persistentDataPath
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "lane-shooter");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        public static bool isPlaying => true;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Only logs the address here; Unity's OpenURL opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("[Application] OpenURL " + url);
        /// Sets EngineLoop.QuitRequested; the host ends its loop and sends OnApplicationQuit.
        public static void Quit() => EngineLoop.QuitRequested = true;
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
}
