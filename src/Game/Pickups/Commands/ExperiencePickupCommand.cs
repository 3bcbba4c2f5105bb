/*
 * Command that adds a fixed experience amount, taken at construction, to the current session when
 * executed. Nothing clamps the amount or checks its sign.
 */
using DG.Tweening;
using Game.Agents;
using Game.UI;
using Game.Utils.Commands;
using Game.Core;
using UnityEngine;

namespace Game.Pickups.Commands
{
    public struct ExperiencePickupCommand : ICommand
    {
        private readonly int expToAdd;

        public ExperiencePickupCommand(int expToAdd)
        {
            this.expToAdd = expToAdd;
        }
        
        public void Execute()
        {
            GameplayCore.Session.Experience += expToAdd;
        }
    }
}
