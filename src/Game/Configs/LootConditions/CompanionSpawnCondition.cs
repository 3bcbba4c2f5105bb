/*
 * Loot condition that holds only when at least one companion is unlocked; it is created by
 * reflection.
 */
using System.Linq;
using Core.Application;
using JetBrains.Annotations;

namespace Game.Configs.LootConditions
{
    [UsedImplicitly]
    public class CompanionSpawnCondition : LootSpawnCondition
    {
        public override bool Condition => App.CompanionsController.UnlockedCompanions.Any();
    }
}
