/*
 * Base for conditions created by type at runtime; Condition defaults to true unless a subclass
 * overrides it.
 */
namespace Game.Configs.LootConditions
{
    public abstract class BoolCondition
    {
        public virtual bool Condition => true;
    }
}
