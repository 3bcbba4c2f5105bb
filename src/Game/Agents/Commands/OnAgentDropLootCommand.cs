/*
 * Command that, when executed, rolls an agent's loot table once and spawns each pickup config of
 * the chosen entry as a tracked object at the stored position.
 */
using Game.Configs;
using Game.Core;
using Game.Pickups;
using Game.Utils.Commands;
using UnityEngine;

namespace Game.Agents.Commands
{
    public class OnAgentDropLootCommand : ICommand
    {
        private LootTable lootTable;
        private Vector3 position;

        public OnAgentDropLootCommand(LootTable lootTable, Vector3 position)
        {
            this.lootTable = lootTable;
            this.position = position;
        }

        public void Execute()
        {
            // Both guards end silently: an empty table, or a roll that yields no entry, spawns
            // nothing.
            if (!lootTable.IsValid)
            {
                return;
            }

            var pickups = lootTable.GetWeighted();
            if (pickups == null)
            {
                return;
            }
            
            foreach (var pickup in pickups)
            {
                // All pickups of one entry spawn at the same position.
                GameplayCore.Spawner.SpawnTrackObject<Pickup>(pickup, position);
            }
        }
    }
}
