/*
 * Times events with one shared stopwatch: Start resets it and runs it, and LogTime stops it and
 * logs the milliseconds since Start.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Shared
{
    public static class TimeLogger
    {
        private static Stopwatch stopwatch = new Stopwatch();

        public static void Start()
        {
            stopwatch.Reset();
            stopwatch.Start();
        }
    
        public static void LogTime(string eventName)
        {
            // Because the stopwatch is stopped here, a second LogTime without a new Start reports
            // the same elapsed time.
            stopwatch.Stop();
            Debug.LogFormat("[TimeLogger] Time elapsed: {0} Event: {1}", stopwatch.ElapsedMilliseconds, eventName);
        }
    }
}
