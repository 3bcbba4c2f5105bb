/*
 * Sends events to Unity Analytics as custom events, and maps consent to Analytics.enabled. Startup
 * is paused elsewhere and resumed in Init. Events with more than PARAMETERS_CAP entries are sent
 * with only the five base keys that are present.
 */
using System.Collections.Generic;
using SELNOMEX.Analytics.API;
using UnityEngine;
using UnityEngine.Analytics;

namespace SELNOMEX.AnalyticsUnity.Implementation
{
    using Analytics = UnityEngine.Analytics.Analytics;
    public class UnityAnalyticsService : IAnalyticsService
    {
        /// <summary>
        /// Also read by UnityAnalyticsConfig for its inspector warning.
        /// </summary>
        public const int PARAMETERS_CAP = 10;

        public string Name => "unity_analytics";
        private readonly string className = typeof(UnityAnalyticsService).Name;

        /// <summary>
        /// Called from HAnalyticsUnity before the first scene loads, so the automatic startup is
        /// skipped.
        /// </summary>
        public static void PauseInternalInitialization()
        {
            Analytics.initializeOnStartup = false;
        }

        public void Init()
        {
            Analytics.ResumeInitialization();
        }

        public void LogEvent(AnalyticsEvent analyticsEvent)
        {
            // Exactly 10 entries pass unchanged. With 12 entries that include only "cents" and
            // "value", the event is sent with just those two.
            if (analyticsEvent.EventData.Count > PARAMETERS_CAP)
            {
                var newData = CreateFixedEventData(analyticsEvent);
                Debug.LogWarning(
                    $"Unity Analytics Service supports only up to {PARAMETERS_CAP} parameters. " +
                    $"Event {analyticsEvent.EventName} will be send only with base parameters.");
                Analytics.CustomEvent(analyticsEvent.EventName, newData);
                return;
            }

            Analytics.CustomEvent(analyticsEvent.EventName, analyticsEvent.EventData);
        }

        private Dictionary<string, object> CreateFixedEventData(AnalyticsEvent analyticsEvent)
        {
            Dictionary<string, object> newDictionary = new Dictionary<string, object>();
            AddIfKeyExist(analyticsEvent.EventData, ref newDictionary, "cents");
            AddIfKeyExist(analyticsEvent.EventData, ref newDictionary, "st1");
            AddIfKeyExist(analyticsEvent.EventData, ref newDictionary, "st2");
            AddIfKeyExist(analyticsEvent.EventData, ref newDictionary, "st3");
            AddIfKeyExist(analyticsEvent.EventData, ref newDictionary, "value");
            return newDictionary;
        }

        /// <summary>
        /// Copies a key only when it is present, so base keys missing from the event are left out.
        /// </summary>
        private void AddIfKeyExist(Dictionary<string, object> oldDict, ref Dictionary<string, object> newDict, string key)
        {
            if (oldDict.ContainsKey(key))
                newDict.Add(key, oldDict[key]);
        }

        /// <summary>
        /// Monetization events follow the same path as ordinary events, including the cap.
        /// </summary>
        public void LogMonetizationEvent(AnalyticsMonetizationEvent analyticsEvent)
            => LogEvent(analyticsEvent);

        /// <summary>
        /// Turning consent off disables Unity Analytics for as long as it stays off.
        /// </summary>
        public void SetConsent(bool consentStatus)
            => Analytics.enabled = consentStatus;
    }
}
