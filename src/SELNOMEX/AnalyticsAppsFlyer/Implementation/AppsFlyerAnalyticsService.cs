using System.Linq;
using SELNOMEX.Analytics.API;
using SELNOMEX.AnalyticsAppsFlyer.Wrappers;

namespace SELNOMEX.AnalyticsAppsFlyer.Implementation
{
    /// <summary>
    /// Sends events to AppsFlyer, which takes parameter values as strings.
    /// </summary>
    public class AppsFlyerAnalyticsService : IAnalyticsService
    {
        public string Name => "apps_flyer";

        public void Init()
        {
            AppsFlyerWrapper.TrackAppLaunch();
        }

        public void LogEvent(AnalyticsEvent analyticsEvent)
        {
            AppsFlyerWrapper.TrackRichEvent(analyticsEvent.EventName,
                analyticsEvent.EventData.ToDictionary(x => x.Key, x => x.Value?.ToString()));
        }

        public void LogMonetizationEvent(AnalyticsMonetizationEvent analyticsEvent) => LogEvent(analyticsEvent);

        /// <summary>
        /// Without consent AppsFlyer stops tracking.
        /// </summary>
        public void SetConsent(bool consentStatus) => AppsFlyerWrapper.StopTracking(!consentStatus);
    }
}
