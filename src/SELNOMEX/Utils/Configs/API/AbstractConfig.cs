using UnityEngine;

namespace SELNOMEX.Utils.Configs.API
{
    /// <summary>
    /// A config asset. ConfigId is the key under which remote config may hold values for it.
    /// </summary>
    public abstract class AbstractConfig : ScriptableObject
    {
        [SerializeField] protected string configId;

        public string ConfigId => configId;
    }
}
