/*
 * Static holder for two serializable min/max pairs: floats set through a constructor, and ints
 * with an inclusive check.
 */
using System;

namespace Game.Utils
{
    public static class MinMaxRange
    {
        [Serializable]
        public class MinMaxFloat
        {
            public float min;
            public float max;

            public MinMaxFloat(float min, float max)
            {
                this.min = min;
                this.max = max;
            }
        }

        /// <summary>
        /// It has no constructor, so a new instance has min and max at 0 and accepts only 0 until
        /// set.
        /// </summary>
        [Serializable]
        public class MinMaxInt
        {
            public int min;
            public int max;

            /// <summary>
            /// Both ends are included.
            /// </summary>
            public bool IsInRange(int value) => value >= min && value <= max;
        }
    }
}
