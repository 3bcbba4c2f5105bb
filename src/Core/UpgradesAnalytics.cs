/*
 * Logs item and boost upgrades to Analytics when an ItemUpgradedSignal arrives while the component
 * is enabled. OnUpgrade picks the event by the runtime type of the upgrade config. A tier config
 * logs a gun purchase with its tier index. Main, side and armor upgrades log their level together
 * with their tier and the currency paid. Boost upgrades log a separate event per boost type.
 * Configs that match no case are ignored.
 */
using System;
using Game.Boosts;
using Game.Items.Upgrades;
using FenteRa.Currencies;
using FenteRa.Upgrades.Api;
using FenteRa.Upgrades.Signals;
using Shared.CurrencyTranslation;
using UnityEngine;
using Zenject;

namespace Core
{
    public class UpgradesAnalytics : MonoBehaviour
    {
        /// <summary>
        /// Tiers comes from Application.App, not from UnityEngine.Application.
        /// </summary>
        private static TierListConfig Tiers => Application.App.Tiers;

        [Inject] private SignalBus signalBus;

        private void OnEnable()
        {
            signalBus.Subscribe<ItemUpgradedSignal>(OnUpgrade);
        }

        private void OnUpgrade(ItemUpgradedSignal signal)
        {
            var config = signal.upgradeConfig;

            switch (config)
            {
                case TierUpgradeConfig tierCfg:
                    Analytics.GunPurchased(
                        Tiers.GetTierIndex(tierCfg));
                    break;
                // The var pattern always matches, so the null check is the real filter. A weapon
                // or armor upgrade with no corresponding tier falls through every case and logs
                // nothing.
                case MainWeaponUpgradeConfig mainWeaponCfg when Tiers.GetCorrespondingTierUpgrade(config) is var tier &&
                                                                tier != null :
                    LogTierItemUpgrade(mainWeaponCfg, tier, signal.price, Analytics.UpgradeType.Main);
                    break;
                case SideWeaponUpgradeConfig sideWeaponCfg when Tiers.GetCorrespondingTierUpgrade(config) is var tier &&
                                                                tier != null :
                    LogTierItemUpgrade(sideWeaponCfg, tier, signal.price, Analytics.UpgradeType.Side);
                    break;
                case ArmorUpgradeConfig armorCfg when Tiers.GetCorrespondingTierUpgrade(config) is var tier &&
                                                      tier != null :
                    LogTierItemUpgrade(armorCfg, tier, signal.price, Analytics.UpgradeType.Armor);
                    break;
                // The boost's UpgradeID must parse as a BoostType. This TryParse overload is
                // case-sensitive and also accepts numeric strings, and an id that does not parse
                // logs nothing.
                case BoostUpgradeConfig boostCfg when Enum.TryParse(boostCfg.UpgradeID, out BoostType boostType):
                    LogBoostUpgrade(boostType, boostCfg);
                    break;
            }
        }

        private static void LogTierItemUpgrade(IUpgradeConfig upgradeCfg, TierUpgradeConfig tier, Currency price, 
            Analytics.UpgradeType upgradeType)
        {
            // Soft-currency and hard-currency prices go to separate events; a price in any other
            // currency is not logged.
            if (price.IsSoftCurrency())
                Analytics.GunUpgradeSoftCurrency(upgradeCfg.CurrentLevel, upgradeType, tier);
            else if (price.IsHardCurrency())
                Analytics.GunUpgradeHardCurrency(upgradeCfg.CurrentLevel, upgradeType, tier);
        }

        private static void LogBoostUpgrade(BoostType boostType, BoostUpgradeConfig boostUpgrade)
        {
            switch (boostType)
            {
                case BoostType.Score:
                    Analytics.ScoreBoostUpgrade(boostUpgrade.CurrentLevel);
                    break;
                case BoostType.Damage:
                    Analytics.DamageBoostUpgrade(boostUpgrade.CurrentLevel);
                    break;
                case BoostType.Magnet:
                    Analytics.MagnetBoostUpgrade(boostUpgrade.CurrentLevel);
                    break;
                case BoostType.Nitro:
                    Analytics.NitroBoostUpgrade(boostUpgrade.CurrentLevel);
                    break;
                case BoostType.Health:
                    Analytics.HealthBoostUpgrade(boostUpgrade.CurrentLevel);
                    break;
                default:
                    // Any BoostType outside these five throws, and the exception propagates out of
                    // the signal handler.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void OnDisable()
        {
            signalBus.Unsubscribe<ItemUpgradedSignal>(OnUpgrade);
        }
    }
}
