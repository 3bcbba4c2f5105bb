/*
 * Registers a FirebaseAnalyticsService with HAnalytics in one of two ways. It happens before the
 * first scene loads when a FirebaseAnalyticsConfig exists with AutoInit set, or whenever Init is
 * called.
 */
using SELNOMEX.Analytics.API;
using SELNOMEX.AnalyticsFirebase.Implementation;
using SELNOMEX.Utils.Configs.API;
using JetBrains.Annotations;
using UnityEngine;

namespace SELNOMEX.AnalyticsFirebase.API
{
    public static class HAnalyticsFirebase
    {
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void AutoInit()
        {
            // HasConfig is checked first so GetConfig runs only when a config exists.
            if (HConfigs.HasConfig<FirebaseAnalyticsConfig>() &&
                HConfigs.GetConfig<FirebaseAnalyticsConfig>().AutoInit)
                HAnalytics.TryRegisterService(new FirebaseAnalyticsService());
        }

        [PublicAPI]
        public static void Init()
        {
            // Each call builds a new service instance and hands it to TryRegisterService.
            HAnalytics.TryRegisterService(new FirebaseAnalyticsService());
        }
    }
}
