using System;
using System.Linq;
using SELNOMEX.Analytics.API;
using UnityEngine;

namespace SELNOMEX.AnalyticsHBI.Implementation
{
    /// <summary>
    /// Sends events to the studio's analytics backend. The backend can't be reached here, so each
    /// event is written as one log line instead.
    /// </summary>
    public class HBIAnalyticsService : IAnalyticsService
    {
        public string Name => "hbi";

        /// <summary>
        /// This install's id at the backend.
        /// </summary>
        public string UserId { get; } = Guid.NewGuid().ToString("N");

        private bool consent;

        public void Init()
        {
            Debug.Log($"[hbi] init, user {UserId}");
        }

        public void LogEvent(AnalyticsEvent analyticsEvent)
        {
            Debug.Log($"[hbi] {analyticsEvent.EventName} consent={consent} " +
                      string.Join(", ", analyticsEvent.EventData.Select(x => $"{x.Key}={x.Value}")));
        }

        public void LogMonetizationEvent(AnalyticsMonetizationEvent analyticsEvent) => LogEvent(analyticsEvent);

        public void SetConsent(bool consentStatus) => consent = consentStatus;
    }
}
