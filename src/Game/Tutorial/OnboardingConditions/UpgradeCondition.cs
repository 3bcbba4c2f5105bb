/*
 * Onboarding condition that also requires the next side damage upgrade of the current tier level
 * to be possible and affordable.
 */
using Core.Application;
using FenteRa.Upgrades.Api;
using JetBrains.Annotations;
using Shared.CurrencyTranslation;

namespace Game.Tutorial.OnboardingConditions
{
    [UsedImplicitly]
    public class UpgradeCondition : OnboardingSharedCondition
    {
        /// <summary>
        /// Re-evaluated on every access, so Condition looks up the next upgrade twice.
        /// </summary>
        private static Item GetNextUpgrade => App.TierUpgrade.CurrentLevelItem.sideDamageItem.GetNextUpgrade();

        public override bool Condition => base.Condition
                                          && GetNextUpgrade.CanUpgrade()
                                          && GetNextUpgrade.upgradePrice.HasEnough();
    }
}
