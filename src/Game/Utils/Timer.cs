using UnityEngine;

namespace Game.Utils
{
    /// <summary>
    /// Counts down in real time, so a slowed or paused time scale doesn't stretch it.
    /// </summary>
    public class Timer
    {
        private float startTime;
        private float duration;

        public bool Finished => GetProgressionPercentage() >= 1f;

        public void Start(float seconds)
        {
            startTime = Time.unscaledTime;
            duration = seconds;
        }

        /// <summary>
        /// From 0 at Start to 1 when the time is up; a duration of 0 is done at once.
        /// </summary>
        public float GetProgressionPercentage()
        {
            return duration > 0f ? Mathf.Clamp01((Time.unscaledTime - startTime) / duration) : 1f;
        }
    }
}
