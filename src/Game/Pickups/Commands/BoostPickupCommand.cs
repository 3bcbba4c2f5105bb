/*
 * Command that holds a boost type taken at construction and, when executed, asks the gameplay
 * boost system to activate that boost.
 */
using Game.Boosts;
using Game.Utils.Commands;
using Game.Core;
using UnityEngine;

namespace Game.Pickups.Commands
{
    public struct BoostPickupCommand : ICommand
    {
        private BoostType type;

        public BoostPickupCommand(BoostType type)
        {
            this.type = type;
        }
        
        public void Execute()
        {
            GameplayCore.Boosts.Activate(type);
        }
    }
}
