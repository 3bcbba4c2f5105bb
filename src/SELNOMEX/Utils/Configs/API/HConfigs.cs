using System;
using System.Collections.Generic;
using System.Linq;

namespace SELNOMEX.Utils.Configs.API
{
    /// <summary>
    /// Registry of the config assets by their type. It holds the assets themselves, not copies.
    /// </summary>
    public static class HConfigs
    {
        private static readonly Dictionary<Type, List<AbstractConfig>> configs = new Dictionary<Type, List<AbstractConfig>>();

        /// <summary>
        /// An asset already registered is skipped, so adding the same list again changes nothing.
        /// </summary>
        public static void AddConfigs(List<AbstractConfig> newConfigs)
        {
            foreach (var config in newConfigs)
            {
                if (!configs.TryGetValue(config.GetType(), out var sameType))
                    configs[config.GetType()] = sameType = new List<AbstractConfig>();
                if (!sameType.Contains(config))
                    sameType.Add(config);
            }
        }

        public static bool HasConfig<T>() where T : AbstractConfig => configs.ContainsKey(typeof(T));

        /// <summary>
        /// The first registered config of exactly type T; throws when there is none.
        /// </summary>
        public static T GetConfig<T>() where T : AbstractConfig
        {
            if (!configs.TryGetValue(typeof(T), out var sameType))
                throw new KeyNotFoundException($"[HConfigs] No config of type {typeof(T).Name} is registered.");
            return (T) sameType[0];
        }

        /// <summary>
        /// Every registered config that is a T, T included.
        /// </summary>
        public static IEnumerable<T> GetConfigsByBaseClass<T>()
        {
            return configs.Values.SelectMany(x => x).OfType<T>();
        }
    }
}
