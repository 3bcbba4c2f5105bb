/*
 * Registers an AppsFlyerAnalyticsService with HAnalytics, which starts it; a repeated Init is
 * refused by name.
 */
using SELNOMEX.Analytics.API;
using SELNOMEX.AnalyticsAppsFlyer.Implementation;
using JetBrains.Annotations;

namespace SELNOMEX.AnalyticsAppsFlyer.API
{
    public static class HAnalyticsAppsFlyer
    {
        [PublicAPI]
        public static void Init()
        {
            HAnalytics.TryRegisterService(new AppsFlyerAnalyticsService());
        }
    }
}
