using SELNOMEX.Utils.Configs.API;

namespace SELNOMEX.Utils.AndroidManifest
{
    /// <summary>
    /// A feature config whose [AndroidManifest] members the build writes into the manifest made
    /// from the template at AndroidManifestTemplatePath.
    /// </summary>
    public abstract class AndroidManifestKeysConfig : FeatureConfigBase
    {
        public abstract string AndroidManifestTemplatePath { get; }
    }
}
