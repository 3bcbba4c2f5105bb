/*
 * Onboarding condition that also requires that no world is completed yet and that the worlds panel
 * has not been shown.
 */
using Core.Application;
using JetBrains.Annotations;

namespace Game.Tutorial.OnboardingConditions
{
    [UsedImplicitly]
    public class WorldsCondition : OnboardingSharedCondition
    {
        public override bool Condition => base.Condition
                                          && App.Worlds.IsAnyCompleted == false
                                          && App.PlayerProfile.OnboardingData.WorldsPanelShown == false;
    }
}
