// Stands in for UnityEngine.Screen: a 1080x1920 portrait screen unless the host/tests call Screen.SetResolution.
namespace UnityEngine
{
    public partial class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static Rect safeArea => new Rect(0f, 0f, width, height);

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }

        internal static void Reset() => SetResolution(1080, 1920, true);
    }
}
