/*
 * Bool condition that holds only while the base condition holds and App.Worlds.CanBeCompleted is
 * false.
 */
using System;
using Core.Application;
using Game.Configs.LootConditions;
using JetBrains.Annotations;

namespace Game.Tutorial.OnboardingConditions
{
    [Serializable]
    public class OnboardingSharedCondition : BoolCondition
    {
        public override bool Condition => base.Condition && !App.Worlds.CanBeCompleted;
    }
}
