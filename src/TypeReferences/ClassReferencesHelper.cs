/*
 * Evaluates a condition given by type: a null type counts as true; otherwise a new instance is
 * made and its Condition is read.
 */
using System;
using Game.Configs.LootConditions;

namespace TypeReferences
{
    public class ClassReferencesHelper
    {
        public static bool GetBoolCondition(Type type)
        {
            if (type == null)
            {
                return true;
            }
            
            // The type needs a public parameterless constructor, and a type not derived from
            // BoolCondition makes the cast yield null.
            var condition = Activator.CreateInstance(type) as BoolCondition;
            return condition.Condition;
        }
    }
}
