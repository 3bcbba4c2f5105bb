/*
 * Gives HRemoteConfigs a Firebase-backed service once Firebase is up, or at once if it already is.
 */
using JetBrains.Annotations;
using SELNOMEX.InitFirebase.API;
using SELNOMEX.RemoteConfigs.API;
using SELNOMEX.RemoteConfigsFirebase.Implementation;

namespace SELNOMEX.RemoteConfigsFirebase.API
{
    /// <summary>
    /// Serves HRemoteConfigs from Firebase Remote Config once Firebase is up.
    /// </summary>
    public static class HRemoteConfigsFirebase
    {
        [PublicAPI]
        public static void Init()
        {
            if (HInitFirebase.IsInitialized)
            {
                OnFirebaseReady();
                return;
            }

            // Subscribed before Init so that a success raised during Init itself is not missed.
            HInitFirebase.OnInitializationSuccess += OnFirebaseReady;
            HInitFirebase.Init();
        }

        private static void OnFirebaseReady()
        {
            // Unsubscribed first so that a later success event can't run HRemoteConfigs.Init again
            // with a new service.
            HInitFirebase.OnInitializationSuccess -= OnFirebaseReady;
            HRemoteConfigs.Init(new FirebaseRemoteConfigsService());
        }
    }
}
