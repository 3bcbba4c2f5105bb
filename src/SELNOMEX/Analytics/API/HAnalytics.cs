using System.Collections.Generic;
using JetBrains.Annotations;

namespace SELNOMEX.Analytics.API
{
    /// <summary>
    /// Routes each event to the registered services named by the caller. A name no service was
    /// registered under is skipped.
    /// </summary>
    public static class HAnalytics
    {
        private static readonly Dictionary<string, IAnalyticsService> services = new Dictionary<string, IAnalyticsService>();
        private static bool? consent;

        /// <summary>
        /// Registers and starts the service, and hands it the consent set so far. A second service
        /// under a name already taken is turned down.
        /// </summary>
        [PublicAPI]
        public static bool TryRegisterService(IAnalyticsService service)
        {
            if (services.ContainsKey(service.Name))
                return false;

            services.Add(service.Name, service);
            service.Init();
            if (consent.HasValue)
                service.SetConsent(consent.Value);
            return true;
        }

        [PublicAPI]
        public static void SetConsent(bool isConsent)
        {
            consent = isConsent;
            foreach (var service in services.Values)
                service.SetConsent(isConsent);
        }

        [PublicAPI]
        public static void LogEvent(AnalyticsEvent analyticsEvent, string[] serviceNames)
        {
            foreach (var serviceName in serviceNames)
                if (services.TryGetValue(serviceName, out var service))
                    service.LogEvent(analyticsEvent);
        }

        [PublicAPI]
        public static void LogMonetizationEvent(AnalyticsMonetizationEvent analyticsEvent, string[] serviceNames)
        {
            foreach (var serviceName in serviceNames)
                if (services.TryGetValue(serviceName, out var service))
                    service.LogMonetizationEvent(analyticsEvent);
        }
    }
}
