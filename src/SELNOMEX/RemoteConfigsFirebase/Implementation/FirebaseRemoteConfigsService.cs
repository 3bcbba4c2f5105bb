/*
 * Backs HRemoteConfigs with Firebase Remote Config, reading the active values and reporting the
 * result of each fetch-and-activate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Firebase.RemoteConfig;
using SELNOMEX.InitFirebase.API;
using SELNOMEX.RemoteConfigs.API;

namespace SELNOMEX.RemoteConfigsFirebase.Implementation
{
    public class FirebaseRemoteConfigsService : IRemoteConfigsService
    {
        private readonly FirebaseTaskWatcher watcher = new FirebaseTaskWatcher();

        /// <summary>
        /// Builds a new string dictionary on every read, so copies handed out earlier don't change
        /// after a later activation.
        /// </summary>
        public IReadOnlyDictionary<string, string> Values =>
            FirebaseRemoteConfig.DefaultInstance.AllValues.ToDictionary(x => x.Key, x => x.Value.StringValue);

        /// <summary>
        /// Fetches and activates; the result comes back on the main thread.
        /// </summary>
        public void Fetch(Action<bool> onFetched)
        {
            watcher.Start();
            // Success means the task neither faulted nor was cancelled; onFetched runs through the
            // watcher's Complete.
            FirebaseRemoteConfig.DefaultInstance.FetchAndActivateAsync().ContinueWith(
                task => watcher.Complete(() => onFetched(!task.IsFaulted && !task.IsCanceled)),
                TaskContinuationOptions.ExecuteSynchronously);
        }
    }
}
