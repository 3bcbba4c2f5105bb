using SELNOMEX.Utils.Configs.API;
using UnityEngine;

namespace SELNOMEX.AnalyticsHBI.Implementation
{
    [CreateAssetMenu(
        menuName = "SELNOMEX/Analytics/HBI Analytics Config",
        fileName = "HBIAnalyticsConfig.asset")]
    public class HBIAnalyticsConfig : FeatureConfigBase
    {
        /// <summary>
        /// The app's id at the studio backend, sent with every event.
        /// </summary>
        [SerializeField] private string sku;

        public string Sku => sku;
    }
}
