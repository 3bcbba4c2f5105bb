// Stands in for UnityEngine.Time: simulated clocks advanced by EngineLoop.Tick (realtimeSinceStartup is the simulated unscaled clock).
namespace UnityEngine
{
    public partial class Time
    {
        static float s_TimeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; internal set; }
        public static float timeScale
        {
            get => s_TimeScale;
            set => s_TimeScale = value < 0f ? 0f : value;
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            // Here deltaTime is dt times the scale with no upper limit, unlike Unity, which caps
            // it at Time.maximumDeltaTime.
            deltaTime = dt * s_TimeScale;
            unscaledTime += dt;
            time += deltaTime;
        }

        internal static void Reset()
        {
            s_TimeScale = 1f;
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
            frameCount = 0;
        }
    }
}
