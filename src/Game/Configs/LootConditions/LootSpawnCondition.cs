/*
 * Base that limits which condition types a loot entry may select in the inspector.
 */
namespace Game.Configs.LootConditions
{
    public abstract class LootSpawnCondition : BoolCondition
    {
    }
}
