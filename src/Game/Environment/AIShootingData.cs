/*
 * Wraps one GunData so it can be serialized as a field.
 */
namespace Game.Environment
{
    [System.Serializable]
    public class AIShootingData
    {
        public GunData gunData;
    }
}
