/*
 * Creates the HBI analytics service, keeps a reference to it and registers it with HAnalytics.
 * This happens either before the first scene loads, when the config enables AutoInit, or on an
 * explicit Init call. UserId reads from the stored service, so Init must run before UserId is
 * read.
 */
using SELNOMEX.AnalyticsHBI.Implementation;
using SELNOMEX.Analytics.API;
using SELNOMEX.Utils.Configs.API;
using JetBrains.Annotations;
using UnityEngine;

namespace SELNOMEX.AnalyticsHBI.API
{
    public static class HAnalyticsHBI
    {
        private static HBIAnalyticsService service;

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void AutoInit()
        {
            if (HConfigs.HasConfig<HBIAnalyticsConfig>() &&
                HConfigs.GetConfig<HBIAnalyticsConfig>().AutoInit)
                Init();
        }

        [PublicAPI]
        public static void Init()
        {
            // Each Init replaces the stored service, and UserId follows the newest one.
            service = new HBIAnalyticsService();
            HAnalytics.TryRegisterService(service);
        }

        [PublicAPI]
        public static string UserId => service.UserId;
    }
}
