/*
 * Registers the local master configs at startup and starts the remote config service. Once the
 * service reports in, any remote value whose key matches a ConfigId overwrites that local config.
 * The handlers are attached before Init so that no completion event is missed, and the object
 * survives scene loads so they stay attached. Init completion applies the current remote values
 * and then triggers a fetch. Fetch success and fetch failure both apply the values again, so
 * IsInitialized turns true after init whether or not the fetch works.
 */
using SELNOMEX.RemoteConfigs.API;
using SELNOMEX.RemoteConfigsFirebase.API;
using SELNOMEX.Utils.Configs.API;
using UnityEngine;

namespace Core
{
    public class ConfigInitializer : MonoBehaviour
    {
        public static bool IsInitialized { get; private set; }

        [SerializeField] private MasterConfig masterConfig;

        private void Awake()
        {
            DontDestroyOnLoad(this);

            var configs = masterConfig.GetAll();
            Debug.Log($"Initializing MasterConfig... [Count: {configs.Count}]");
            HConfigs.AddConfigs(configs);
            HRemoteConfigs.OnInitComplete += OnInitComplete;
            HRemoteConfigs.OnFetchComplete += OnFetchComplete;
            HRemoteConfigs.OnFetchFail += OnFetchFail;

            HRemoteConfigsFirebase.Init();
        }

        private void OnDestroy()
        {
            HRemoteConfigs.OnInitComplete -= OnInitComplete;
            HRemoteConfigs.OnFetchComplete -= OnFetchComplete;
            HRemoteConfigs.OnFetchFail -= OnFetchFail;
        }

        private void OnInitComplete()
        {
            Debug.Log("[RemoteConfigs] Initialized");
            UpdateConfig();
            HRemoteConfigs.Fetch();
        }

        private void OnFetchComplete()
        {
            Debug.Log("[RemoteConfigs] Fetch Complete");
            UpdateConfig();
        }

        private void OnFetchFail()
        {
            Debug.Log("[RemoteConfigs] Fetch Failed!");
            UpdateConfig();
        }

        private void UpdateConfig()
        {
            var backendDic = HRemoteConfigs.GetDictionary();
            var configs = masterConfig.GetAll();

            // Every backend key is compared with every local config, so a remote value reaches
            // each config that shares its id.
            foreach (var backendCfg in backendDic)
            {
                foreach (var config in configs)
                {
                    if (backendCfg.Key == config.ConfigId)
                    {
                        // A foreach iteration variable cannot be passed by ref, so it is copied
                        // first.
                        var localConfig = config;
                        HRemoteConfigs.ApplyConfig(ref localConfig);
                    }
                }
            }

            IsInitialized = true;
        }
    }
}
