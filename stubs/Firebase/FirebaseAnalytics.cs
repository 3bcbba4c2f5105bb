// Stands in for Firebase Analytics (Firebase Unity SDK): no network; each event is written as one log line.
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public static partial class FirebaseAnalytics
    {
        private static bool collectionEnabled = true;

        public static void SetAnalyticsCollectionEnabled(bool enabled) => collectionEnabled = enabled;

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log($"[firebase] {name} collection={collectionEnabled} " +
                      string.Join(", ", (parameters ?? new Parameter[0]).Select(x => $"{x.Name}={x.Value}")));
        }
    }
}
