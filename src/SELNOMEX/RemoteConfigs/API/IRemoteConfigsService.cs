using System;
using System.Collections.Generic;

namespace SELNOMEX.RemoteConfigs.API
{
    /// <summary>
    /// A remote config backend: its values are JSON texts keyed by config id.
    /// </summary>
    public interface IRemoteConfigsService
    {
        IReadOnlyDictionary<string, string> Values { get; }

        /// <summary>
        /// Asks the backend for fresh values; onFetched gets whether that worked.
        /// </summary>
        void Fetch(Action<bool> onFetched);
    }
}
