/*
 * Singleton clock: each Update call adds Time.deltaTime, so the total follows Time.timeScale and
 * stops when it is zero.
 */
using Game.Core;
using Game.TimeCounting.Api;
using Game.Utils;
using UnityEngine;

namespace Game.TimeCounting.Implementation
{
    public class TimeCounter : Singleton<TimeCounter>, ITimeCounter
    {
        public float ScaledTimeFromStartup { get; private set; }

        public void Update( )
        {
            ScaledTimeFromStartup += Time.deltaTime;
        }
    }
}
