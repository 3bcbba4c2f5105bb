using FenteRa.Configs.Api;
using FenteRa.Data.Api;
using SELNOMEX.Utils.Configs.API;
using Zenject;

namespace FenteRa.Api
{
    /// <summary>
    /// Configs and saved data behind MApi.Utils.
    /// </summary>
    public class MUtils
    {
        private readonly IConfigService configService;
        private readonly IDataService dataService;

        /// <summary>
        /// Both services are resolved once, here; Zenject's Resolve throws if either is unbound.
        /// </summary>
        public MUtils(DiContainer container)
        {
            configService = container.Resolve<IConfigService>();
            dataService = container.Resolve<IDataService>();
        }

        public T GetConfig<T>() where T : AbstractConfig => configService.Get<T>();
        public T GetData<T>(string key) => dataService.GetData<T>(key);
        /// <summary>
        /// The data comes first and the key second, the reverse of GetData's single key argument.
        /// </summary>
        public void SaveData<T>(T data, string key) => dataService.SaveData(data, key);
    }
}
