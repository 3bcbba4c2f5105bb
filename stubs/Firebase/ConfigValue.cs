// Stands in for a Firebase Remote Config value (Firebase Unity SDK).
namespace Firebase.RemoteConfig
{
    public partial struct ConfigValue
    {
        public string StringValue { get; set; }
    }
}
