using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using SELNOMEX.Utils.Configs.API;
using UnityEngine;

namespace SELNOMEX.RemoteConfigs.API
{
    /// <summary>
    /// Remote config whatever backend serves it. A backend calls Init once it is ready; then a
    /// config whose ConfigId is a remote key can take the remote values.
    /// </summary>
    public static class HRemoteConfigs
    {
        [PublicAPI] public static event Action OnInitComplete;
        [PublicAPI] public static event Action OnFetchComplete;
        [PublicAPI] public static event Action OnFetchFail;

        private static IRemoteConfigsService service;

        [PublicAPI]
        public static void Init(IRemoteConfigsService remoteService)
        {
            service = remoteService;
            OnInitComplete?.Invoke();
        }

        [PublicAPI]
        public static void Fetch()
        {
            service.Fetch(isFetched => (isFetched ? OnFetchComplete : OnFetchFail)?.Invoke());
        }

        [PublicAPI]
        public static IReadOnlyDictionary<string, string> GetDictionary() => service.Values;

        /// <summary>
        /// Overwrites the config's fields in place with the remote JSON under its ConfigId, so
        /// every holder of the asset sees the new values; fields the JSON lacks keep theirs.
        /// </summary>
        [PublicAPI]
        public static void ApplyConfig(ref AbstractConfig config)
        {
            if (service.Values.TryGetValue(config.ConfigId, out var json))
                JsonUtility.FromJsonOverwrite(json, config);
        }
    }
}
