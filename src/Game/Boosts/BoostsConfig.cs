/*
 * Config asset listing boost upgrade configs. They are looked up by a boost type's name or by a
 * raw id matched against each UpgradeID, and both lookups return the first match or null.
 */
using System.Collections.Generic;
using System.Linq;
using SELNOMEX.Utils.Configs.API;
using UnityEngine;

namespace Game.Boosts
{
    [CreateAssetMenu(fileName = "BoostsConfig", menuName = "Gameplay/Config/Boosts Config")]
    public class BoostsConfig : AbstractConfig
    {
        [SerializeField] private List<BoostUpgradeConfig> boosts = new List<BoostUpgradeConfig>();

        public BoostUpgradeConfig Get(BoostType type)
        {
            return boosts.FirstOrDefault(x => x.UpgradeID == type.ToString());
        }

        public BoostUpgradeConfig GetUpgradeConfig(string id)
        {
            return boosts.FirstOrDefault(x => x.UpgradeID == id);
        }
    }
}
