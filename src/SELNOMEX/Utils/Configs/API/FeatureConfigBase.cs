using UnityEngine;

namespace SELNOMEX.Utils.Configs.API
{
    /// <summary>
    /// Config of an SDK feature; AutoInit starts the feature before the first scene loads.
    /// </summary>
    public abstract class FeatureConfigBase : AbstractConfig
    {
        [SerializeField] private bool autoInit;

        public bool AutoInit => autoInit;
    }
}
