/*
 * Unity asset for the Unity Analytics feature that adds only an inspector warning to the base
 * feature settings.
 */
using SELNOMEX.Utils.Attributes;
using SELNOMEX.Utils.Configs.API;
using JetBrains.Annotations;
using UnityEngine;

namespace SELNOMEX.AnalyticsUnity.Implementation
{
    [CreateAssetMenu(
        menuName = "SELNOMEX/Analytics/Unity Analytics Config",
        fileName = "UnityAnalyticsConfig.asset")]
    public class UnityAnalyticsConfig : FeatureConfigBase
    {
        [Warning(45f)]
        [SerializeField]
        [UsedImplicitly]
        private string warningMessage =
            $"Unity Analytics Service supports only up to {UnityAnalyticsService.PARAMETERS_CAP} " +
            "parameters";
    }
}
