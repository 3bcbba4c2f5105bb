// Stands in for Unity Analytics (legacy UnityEngine.Analytics module): no network; each custom event is written as one log line.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static partial class Analytics
    {
        public static bool initializeOnStartup { get; set; } = true;
        public static bool enabled { get; set; } = true;

        public static void ResumeInitialization() { }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log($"[unity_analytics] {customEventName} enabled={enabled} " + string.Join(", ", eventData.Select(x => $"{x.Key}={x.Value}")));
        }
    }
}
