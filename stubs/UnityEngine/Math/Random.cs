// Stands in for UnityEngine.Random: float Range inclusive of max, int Range exclusive of max.
namespace UnityEngine
{
    public static partial class Random
    {
        private static System.Random rng = new System.Random();

        public static void InitState(int seed) => rng = new System.Random(seed);
        /// <summary>
        /// Here the value stays below 1 because NextDouble never returns 1, unlike Unity, whose
        /// value can be 1.0; the float Range therefore never reaches its max.
        /// </summary>
        public static float value => (float)rng.NextDouble();
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive > minInclusive ? rng.Next(minInclusive, maxExclusive) : minInclusive;

        public static Vector2 insideUnitCircle
        {
            get
            {
                var angle = Range(0f, 2f * Mathf.PI);
                var radius = Mathf.Sqrt(value);
                return new Vector2(Mathf.Cos(angle) * radius, Mathf.Sin(angle) * radius);
            }
        }
    }
}
