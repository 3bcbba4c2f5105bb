/*
 * Holds weighted loot entries, each a list of pickup configs, and picks one entry per roll. An
 * entry's effective weight drops to zero when it has a custom spawn condition type that evaluates
 * false. That condition is built as a new instance each time the weight is read.
 */
using System.Collections.Generic;
using Core.Extensions;
using Game.Configs.LootConditions;
using Sirenix.OdinInspector;
using TypeReferences;
using UnityEngine;

namespace Game.Configs
{
    [System.Serializable]
    public class LootData
    {
        public List<PickupConfig> pickupData;
        
        [Range(0, 1.0f)]
        public float weight;
        
        [BoxGroup("SpawnCondition", false)]
        public bool customSpawnCondition;
        
        [BoxGroup("SpawnCondition", false), ShowIf(nameof(customSpawnCondition), true)]
        [ClassExtends(typeof(LootSpawnCondition))]
        public ClassTypeReference spawnCondition;

        /// <summary>
        /// Example: weight 0.4 with an enabled condition that is false gives 0; with the toggle
        /// off, the condition is ignored and 0.4 is used.
        /// </summary>
        public float Weight => customSpawnCondition 
                               && spawnCondition != null 
                               && !ClassReferencesHelper.GetBoolCondition(spawnCondition) 
            ? 0 
            : weight;
    }

    [System.Serializable]
    public class LootTable
    {
        [TableList(AlwaysExpanded = true), SerializeField]
        private List<LootData> lootData = new List<LootData>();

        /// <summary>
        /// Reads Count directly; the field initializer supplies an empty list, so a fresh table
        /// counts as invalid.
        /// </summary>
        public bool IsValid => lootData.Count > 0;

        public List<PickupConfig> GetWeighted()
        {
            if (lootData == null || lootData.Count == 0)
            {
                return null;
            }

            // A null pick from PickWeighted gives null instead of a pickup list.
            return lootData.PickWeighted(x => x.Weight)?.pickupData;
        }
    }
}
