/*
 * Stops Unity Analytics from starting on its own before the first scene loads. It then registers a
 * UnityAnalyticsService automatically when the config enables AutoInit, or when Init is called.
 */
using SELNOMEX.Utils.Configs.API;
using JetBrains.Annotations;
using UnityEngine;

namespace SELNOMEX.AnalyticsUnity.API
{
    public static class HAnalyticsUnity
    {
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        static void AutoInit()
        {
            // This pause runs regardless of the config, so startup waits until the service's Init
            // calls ResumeInitialization.
            Implementation.UnityAnalyticsService.PauseInternalInitialization();
            if (HConfigs.HasConfig<Implementation.UnityAnalyticsConfig>()  &&
                HConfigs.GetConfig<Implementation.UnityAnalyticsConfig>().AutoInit)
                Init();

        }

        [PublicAPI]
        public static void Init()
        {
            Analytics.API.HAnalytics.TryRegisterService(new Implementation.UnityAnalyticsService());
        }
    }
}
