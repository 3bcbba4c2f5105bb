// Stands in for Firebase Remote Config (Firebase Unity SDK): no network; it holds no remote values and a fetch succeeds with nothing new.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
    public partial class FirebaseRemoteConfig
    {
        public static FirebaseRemoteConfig DefaultInstance { get; } = new FirebaseRemoteConfig();

        public IDictionary<string, ConfigValue> AllValues { get; } = new Dictionary<string, ConfigValue>();

        public Task<bool> FetchAndActivateAsync() => Task.FromResult(false);
    }
}
