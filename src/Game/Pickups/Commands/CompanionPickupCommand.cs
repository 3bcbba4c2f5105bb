/*
 * Command that asks the application's companions controller for a companion available in gameplay.
 * If there is one, it spawns it through the companion gameplay manager; if the controller returns
 * null, nothing happens.
 */
using Game.Agents;
using Game.Companions;
using Game.Companions.Config;
using Game.Utils.Commands;
using Game.Core;
using FenteRa.Api;

namespace Game.Pickups.Commands
{
    public struct CompanionPickupCommand : ICommand
    {
        public void Execute()
        {
            var availableCompanion = global::Core.Application.App.CompanionsController.GetGameplayAvailableCompanion();

            if (availableCompanion != null)
            {
                GameplayCore.CompanionGameplayManager.SpawnCompanion(availableCompanion);
            }
        }
    }
}
