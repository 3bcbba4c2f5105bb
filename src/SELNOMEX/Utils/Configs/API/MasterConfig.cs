using System.Collections.Generic;
using UnityEngine;

namespace SELNOMEX.Utils.Configs.API
{
    /// <summary>
    /// The asset that lists every config of the game. GetAll hands out the listed assets
    /// themselves, so a change made to one is seen by everyone holding it.
    /// </summary>
    [CreateAssetMenu(menuName = "SELNOMEX/Configs/" + nameof(MasterConfig), fileName = nameof(MasterConfig) + ".asset")]
    public class MasterConfig : ScriptableObject
    {
        [SerializeField] private List<AbstractConfig> configs = new List<AbstractConfig>();

        public List<AbstractConfig> GetAll() => configs;
    }
}
