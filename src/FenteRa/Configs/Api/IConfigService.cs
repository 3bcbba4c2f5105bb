using SELNOMEX.Utils.Configs.API;

namespace FenteRa.Configs.Api
{
    public interface IConfigService
    {
        /// <summary>
        /// The config is chosen by its type alone; there is no key.
        /// </summary>
        T Get<T>() where T : AbstractConfig;
    }
}
