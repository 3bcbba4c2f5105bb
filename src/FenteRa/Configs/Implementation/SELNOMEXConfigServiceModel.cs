using FenteRa.Configs.Api;
using SELNOMEX.Utils.Configs.API;

namespace FenteRa.Configs.Implementation
{
    /// <summary>
    /// Hands out the assets registered in HConfigs, so remote config edits are seen here too.
    /// </summary>
    public class SELNOMEXConfigServiceModel : IConfigService
    {
        public T Get<T>() where T : AbstractConfig
        {
            return HConfigs.GetConfig<T>();
        }
    }
}
