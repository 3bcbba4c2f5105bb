using UnityEngine;

namespace Game.Utils
{
    public static class MathfUtils
    {
        /// <summary>
        /// True when a and b are no farther apart than range.
        /// </summary>
        public static bool IsInRange(Vector3 a, Vector3 b, float range)
        {
            return (a - b).sqrMagnitude <= range * range;
        }

        /// <summary>
        /// Rounds to the nearest multiple of step, e.g. Round(12.6f, 1) gives 13 and Round(26f, 5)
        /// gives 25.
        /// </summary>
        public static int Round(this float value, int step)
        {
            return Mathf.RoundToInt(value / step) * step;
        }

        public static int RoundToNearest(this float value, int step) => Round(value, step);
    }
}
