/*
 * Turns game, menu, monetization and companion actions into named analytics events and sends them
 * to external analytics services. Each public logging method builds an event with
 * AnalyticsEventExtension.Create (or CreateMonetization), tags it through ST1, ST2 and ST3, and
 * attaches fields such as Value, World, Exp, score or prize values. It then hands the event to
 * SendEvent or SendMonetizationEvent. Those two turn a ServiceType into service identifier strings
 * through GetServices and log through HAnalytics. Init records consent and, only with consent,
 * starts the three SDK wrappers. The only mutable state is shopWindowSource, which
 * SetShopWndowSource writes and OnShopWindowShow reads.
 */
using System;
using System.Linq;
using Core.Application;
using Game.Items.Upgrades;
using Game.Leveling;
using Game.Leveling.Rewards;
using Game.Utils;
using FenteRa.Api;
using FenteRa.Leveling.Api;
using SELNOMEX.Analytics.API;
using SELNOMEX.AnalyticsAppsFlyer.API;
using SELNOMEX.AnalyticsFirebase.API;
using SELNOMEX.AnalyticsHBI.Implementation;
using SELNOMEX.AnalyticsUnity.API;
using UnityEngine;

namespace Core
{
    /// <summary>
    /// Static and stateless apart from shopWindowSource. Every method reads live game state through
    /// App and MApi at the moment it is called, so the values it reports are whatever that state
    /// holds then.
    /// </summary>
    public static class Analytics
    {
        #region Listener methods

        /// <summary>
        /// Reads GDPR acceptance from the player profile. The Firebase, AppsFlyer and Unity
        /// wrappers are started only when it is true. SetConsent runs in both cases and after those
        /// inits, so a player who declined still reaches HAnalytics with consent false, while this
        /// method leaves the three wrappers uninitialized.
        /// </summary>
        public static void Init()
        {
            var isConsent = App.PlayerProfile.AnalyticsData.IsGdprAccepted;
            if (isConsent)
            {
                HAnalyticsFirebase.Init();
                HAnalyticsAppsFlyer.Init();
                HAnalyticsUnity.Init();
            }
            HAnalytics.SetConsent(isConsent);
        }

        /// <summary>
        /// Sends a launch event with progression context: rounded experience, the active gun's tier
        /// index, and the armor, main and side damage levels of App.TierUpgrade's current level
        /// item. It is routed with ServiceType.All, so AppsFlyer receives it too.
        /// </summary>
        public static void Launch()
        {
            var model = AnalyticsEventExtension.Create("launch")
                .ST1("launch");
            // Experience goes through MathfUtils.RoundToNearest with 1 as the second argument
            // before it is attached. Every property in the TierUpgrade chain is read right away,
            // so that state has to be loaded before this runs.
            var extensions = model.Exp(MathfUtils.RoundToNearest(MApi.Leveling.GetCurrentExperience(), 1))
                .ActiveGun(App.Tiers.GetTierIndex(App.TierUpgrade))
                .ActiveArmor(App.TierUpgrade.CurrentLevelItem.armorItem.CurrentLevel)
                .ActiveMain(App.TierUpgrade.CurrentLevelItem.damageItem.CurrentLevel)
                .ActiveSide(App.TierUpgrade.CurrentLevelItem.sideDamageItem.CurrentLevel);

            SendEvent(extensions, ServiceType.All);
        }

        /// <summary>
        /// Same payload as Launch under the name launch_opened. It uses the HBI, Firebase and Unity
        /// set only, so AppsFlyer does not receive it.
        /// </summary>
        public static void LaunchOpened()
        {
            var model = AnalyticsEventExtension.Create("launch_opened")
                .ST1("launch");
            var extensions = model.Exp(MathfUtils.RoundToNearest(MApi.Leveling.GetCurrentExperience(), 1))
                .ActiveGun(App.Tiers.GetTierIndex(App.TierUpgrade))
                .ActiveArmor(App.TierUpgrade.CurrentLevelItem.armorItem.CurrentLevel)
                .ActiveMain(App.TierUpgrade.CurrentLevelItem.damageItem.CurrentLevel)
                .ActiveSide(App.TierUpgrade.CurrentLevelItem.sideDamageItem.CurrentLevel);

            SendEvent(extensions, ServiceType.HbiAndFirebaseAndUnity);
        }

        /// <summary>
        /// GDPR display and acceptance share ST1 launch and ST2 gdpr; only the event name tells
        /// them apart. Both use the default routing.
        /// </summary>
        public static void GdprDisplayed()
        {
            var model = AnalyticsEventExtension.Create("gdpr_displayed")
                .ST1("launch")
                .ST2("gdpr");

            SendEvent(model);
        }

        public static void GdprAccept()
        {
            var model = AnalyticsEventExtension.Create("gdpr_accepted")
                .ST1("launch")
                .ST2("gdpr");

            SendEvent(model);
        }

        /// <summary>
        /// Both focus events use the name focus_lost. Only ST2 (gameplay or menu) separates them,
        /// so reports have to split on that field.
        /// </summary>
        public static void FocusLostGameplay()
        {
            var model = AnalyticsEventExtension.Create("focus_lost")
                .ST1("focus")
                .ST2("gameplay");

            SendEvent(model);
        }

        public static void FocusLostMenu()
        {
            var model = AnalyticsEventExtension.Create("focus_lost")
                .ST1("focus")
                .ST2("menu");

            SendEvent(model);
        }

        /// <summary>
        /// The event name itself comes from AnalyticsCategory.Tutorial.GetStep. Each step number
        /// therefore yields its own event name rather than a value field on one event.
        /// </summary>
        public static void TutorialStepDisplay(int stepNum)
        {
            var model = AnalyticsEventExtension.Create(AnalyticsCategory.Tutorial.GetStep(stepNum))
                .ST1("tutorial");

            SendEvent(model);
        }

        /// <summary>
        /// Maps the purchase window to the ST3 tag. Any value outside the two cases throws
        /// ArgumentOutOfRangeException, which aborts the calling Iap method before anything is
        /// sent. Adding a PurchaseWindow member therefore needs a matching case here.
        /// </summary>
        private static string GetIapPurchaseWindow(PurchaseWindow purchaseWindowType)
        {
            switch (purchaseWindowType)
            {
                case PurchaseWindow.Shop:
                {
                    return "shop";
                }
                case PurchaseWindow.EmptyFuelWindow:
                {
                    return "empty_fuel";
                }
                default:
                {
                    throw new ArgumentOutOfRangeException(nameof(purchaseWindowType), purchaseWindowType, null);
                }
            }
        }
        
        /// <summary>
        /// Attempt, cancel and fail share one shape: ST1 iap_purchase, ST2 the product name, ST3
        /// the window tag, and Value the price in cents (for example 499 for a price of 4.99).
        /// </summary>
        public static void IapAttempt(string iapName, int priceInCents, PurchaseWindow windowType)
        {
            var model = AnalyticsEventExtension.Create("attempt")
                .ST1("iap_purchase")
                .ST2(iapName)
                .ST3(GetIapPurchaseWindow(windowType))
                .Value(priceInCents);

            SendEvent(model);
        }

        /// <summary>
        /// Unlike the other Iap events, this one is built with CreateMonetization, which also
        /// receives the price in cents. It is sent through SendMonetizationEvent with the default
        /// routing.
        /// </summary>
        public static void IapCompleted(string iapName, int priceInCents, PurchaseWindow windowType)
        {
            var model = AnalyticsEventExtension.CreateMonetization("completed", priceInCents)
                .ST1("iap_purchase")
                .ST2(iapName)
                .ST3(GetIapPurchaseWindow(windowType))
                .Value(priceInCents);

            // The explicit cast expects the ST1/ST2/ST3/Value chain to still hand back an
            // AnalyticsMonetizationEvent. If any link returned another type, the cast would throw
            // InvalidCastException at run time and nothing would be logged.
            SendMonetizationEvent((AnalyticsMonetizationEvent) model);
        }

        public static void IapCancelled(string iapName, int priceInCents, PurchaseWindow windowType)
        {
            var model = AnalyticsEventExtension.Create("cancelled")
                .ST1("iap_purchase")
                .ST2(iapName)
                .ST3(GetIapPurchaseWindow(windowType))
                .Value(priceInCents);

            SendEvent(model);
        }

        /// <summary>
        /// Failure carries the same fields as cancellation; only the event name distinguishes the
        /// two.
        /// </summary>
        public static void IapFailed(string iapName, int priceInCents, PurchaseWindow windowType)
        {
            var model = AnalyticsEventExtension.Create("failed")
                .ST1("iap_purchase")
                .ST2(iapName)
                .ST3(GetIapPurchaseWindow(windowType))
                .Value(priceInCents);

            SendEvent(model);
        }

        /// <summary>
        /// Produces the ST2 tag for the video events. As with the other mappers, an undefined value
        /// throws before sending; for example (VideoType)5 fails, since the defined values run from
        /// 0 to 4.
        /// </summary>
        private static string GetVideoType(VideoType videoType)
        {
            switch (videoType)
            {
                case VideoType.RewardedDouble:
                {
                    return "rewarded_double";
                }
                case VideoType.RewardedBonus:
                {
                    return "rewarded_bonus";
                }
                case VideoType.RewardedFuel:
                {
                    return "rewarded_fuel";
                }
                case VideoType.RewardedContinue:
                {
                    return "rewarded_continue";
                }
                case VideoType.Interstitial:
                {
                    return "interstitial";
                }
                default:
                {
                    throw new ArgumentOutOfRangeException(nameof(videoType), videoType, null);
                }
            }
        }

        /// <summary>
        /// Only the start event sets Value, always to 1. All three video events copy the soft, hard
        /// and fuel prizes from prizeData, with fuel taken from its energyPrize field. ST3 carries
        /// the network name exactly as passed.
        /// </summary>
        public static void VideoStarted(string networkName, VideoType videoType, PrizeAnalyticsData prizeData)
        {
            var model = AnalyticsEventExtension.Create("video_started")
                .ST1("monetization")
                .ST2(GetVideoType(videoType))
                .ST3(networkName)
                .Value(1)
            ;

            SendEvent(model.PrizeSoftCurrency(prizeData.softCurrencyPrize)
                .PrizeHardCurrency(prizeData.hardCurrencyPrize)
                .PrizeFuel(prizeData.energyPrize)
            );
        }

        /// <summary>
        /// Routed with ServiceType.All, so AppsFlyer receives finished videos. Started and skipped
        /// videos stay on the default set.
        /// </summary>
        public static void VideoFinished(string networkName, VideoType videoType,
            PrizeAnalyticsData prizeData)
        {
            var model = AnalyticsEventExtension.Create("video_finished")
                .ST1("monetization")
                .ST2(GetVideoType(videoType))
                .ST3(networkName);

            SendEvent(model.PrizeSoftCurrency(prizeData.softCurrencyPrize)
                .PrizeHardCurrency(prizeData.hardCurrencyPrize)
                .PrizeFuel(prizeData.energyPrize),
                ServiceType.All
            );
        }

        public static void VideoSkipped(string networkName, VideoType videoType, PrizeAnalyticsData prizeData)
        {
            var model = AnalyticsEventExtension.Create("video_skipped")
                .ST1("monetization")
                .ST2(GetVideoType(videoType))
                .ST3(networkName);

            SendEvent(model.PrizeSoftCurrency(prizeData.softCurrencyPrize)
                .PrizeHardCurrency(prizeData.hardCurrencyPrize)
                .PrizeFuel(prizeData.energyPrize)
            );
        }

        #region Menu

        /// <summary>
        /// Value holds cooldownInSeconds exactly as passed. Zero or negative values are sent
        /// unchanged, with no filtering.
        /// </summary>
        public static void PlayGame(long cooldownInSeconds)
        {
            var model = AnalyticsEventExtension.Create("play_game")
                .ST1("menu")
                .ST2("main")
                .Value(cooldownInSeconds);

            SendEvent(model);
        }

        public static void MainHubShow()
        {
            var model = AnalyticsEventExtension.Create("hub")
                .ST1("menu")
                .ST2("main");

            SendEvent(model);
        }

        public static void Options()
        {
            var model = AnalyticsEventExtension.Create("options")
                .ST1("menu")
                .ST2("main");

            SendEvent(model);
        }

        /// <summary>
        /// Music and sound toggles are four separate event names under menu/options, not one event
        /// with an on/off value.
        /// </summary>
        public static void MusicOn()
        {
            var model = AnalyticsEventExtension.Create("music_on")
                .ST1("menu")
                .ST2("options");

            SendEvent(model);
        }

        public static void MusicOff()
        {
            var model = AnalyticsEventExtension.Create("music_off")
                .ST1("menu")
                .ST2("options");

            SendEvent(model);
        }

        public static void SoundOn()
        {
            var model = AnalyticsEventExtension.Create("sound_on")
                .ST1("menu")
                .ST2("options");

            SendEvent(model);
        }

        public static void SoundOff()
        {
            var model = AnalyticsEventExtension.Create("sound_off")
                .ST1("menu")
                .ST2("options");

            SendEvent(model);
        }

        /// <summary>
        /// ST3 holds the restored item's name and Value its price in cents, as in the Iap events.
        /// </summary>
        public static void IosRestoreCompleted(string iapName, int priceInCents)
        {
            var model = AnalyticsEventExtension.Create("restore_ios_iap_completed")
                .ST1("menu")
                .ST2("options")
                .ST3(iapName)
                .Value(priceInCents);

            SendEvent(model);
        }

        public static void IosRestoreFailed()
        {
            var model = AnalyticsEventExtension.Create("restore_ios_iap_failed")
                .ST1("menu")
                .ST2("options");

            SendEvent(model);
        }

        public static void IosRestoreClickAfterRestore()
        {
            var model = AnalyticsEventExtension.Create("restore_ios_iap_clicked_after_restore")
                .ST1("menu")
                .ST2("options");

            SendEvent(model);
        }

        /// <summary>
        /// The Google Play restore has its own event name; ST3 and Value carry the name and the
        /// price in cents, as in IosRestoreCompleted.
        /// </summary>
        public static void GpRestoreCompleted(string iapName, int priceInCents)
        {
            var model = AnalyticsEventExtension.Create("restore_gp_iap_completed")
                .ST1("menu")
                .ST3(iapName)
                .Value(priceInCents);

            SendEvent(model);
        }

        public static void IosRestoreClick()
        {
            var model = AnalyticsEventExtension.Create("restore_ios_iap_click")
                .ST1("menu")
                .ST2("options");

            SendEvent(model);
        }

        public static void MoreGamesClick()
        {
            var model = AnalyticsEventExtension.Create("more_games_click")
                .ST1("menu")
                .ST2("options");

            SendEvent(model);
        }

        /// <summary>
        /// Sensitivity is attached through the Sensitivity extension rather than Value, and the
        /// float is passed unchanged.
        /// </summary>
        public static void SensitivitySet(float sensitivityValue)
        {
            var model = AnalyticsEventExtension.Create("sensitivity_set")
                .ST1("menu")
                .ST2("options");

            SendEvent(model.Sensitivity(sensitivityValue));
        }

        public static void AboutButtonClick()
        {
            var model = AnalyticsEventExtension.Create("about_window_click")
                .ST1("menu")
                .ST2("options");

            SendEvent(model);
        }

        /// <summary>
        /// Contact, website and about-close events share ST2 about, while the click that opens the
        /// about window is logged under options.
        /// </summary>
        public static void ContactUsButtonClick()
        {
            var model = AnalyticsEventExtension.Create("contact_us_click")
                .ST1("menu")
                .ST2("about");

            SendEvent(model);
        }

        public static void WebsiteButtonClick()
        {
            var model = AnalyticsEventExtension.Create("website_click")
                .ST1("menu")
                .ST2("about");

            SendEvent(model);
        }

        public static void AboutWindowClose()
        {
            var model = AnalyticsEventExtension.Create("about_close")
                .ST1("menu")
                .ST2("about");

            SendEvent(model);
        }
        
        /// <summary>
        /// The click that opens the GDPR window is logged under options. The actions inside that
        /// window (privacy policy, terms, EULA, close) use ST2 gdpr.
        /// </summary>
        public static void GdprButtonClick()
        {
            var model = AnalyticsEventExtension.Create("gdpr_window_click")
                .ST1("menu")
                .ST2("options");

            SendEvent(model);
        }

        public static void PrivacyPolicyClick()
        {
            var model = AnalyticsEventExtension.Create("privacy_policy_click")
                .ST1("menu")
                .ST2("gdpr");

            SendEvent(model);
        }

        public static void TermsOfUseClick()
        {
            var model = AnalyticsEventExtension.Create("terms_of_use_click")
                .ST1("menu")
                .ST2("gdpr");

            SendEvent(model);
        }

        public static void EulaClick()
        {
            var model = AnalyticsEventExtension.Create("eula_click")
                .ST1("menu")
                .ST2("gdpr");

            SendEvent(model);
        }

        public static void GdprWindowClose()
        {
            var model = AnalyticsEventExtension.Create("gdpr_close")
                .ST1("menu")
                .ST2("gdpr");

            SendEvent(model);
        }

        public static void OptionsBackClick()
        {
            var model = AnalyticsEventExtension.Create("options_back")
                .ST1("menu")
                .ST2("options");

            SendEvent(model);
        }

        public static void GunsShow()
        {
            var model = AnalyticsEventExtension.Create("guns")
                .ST1("menu")
                .ST2("main");

            SendEvent(model);
        }

        /// <summary>
        /// ST2 is the gun tag that AnalyticsCategory.Menu.GetGun gives for the index. Opened and
        /// purchased attach no upgrade levels, unlike GunSelected.
        /// </summary>
        public static void GunOpened(int gunIdx)
        {
            var model = AnalyticsEventExtension.Create("gun_opened")
                .ST1("menu")
                .ST2(AnalyticsCategory.Menu.GetGun(gunIdx));

            SendEvent(model);
        }

        public static void GunPurchased(int gunIdx)
        {
            var model = AnalyticsEventExtension.Create("gun_purchased")
                .ST1("menu")
                .ST2(AnalyticsCategory.Menu.GetGun(gunIdx));

            SendEvent(model);
        }

        /// <summary>
        /// The tier index is looked up once and reused for both the ST2 gun tag and ActiveGun, so
        /// those two fields always agree. The levels come from selectedGun rather than
        /// App.TierUpgrade, which Launch and GameplayStarted use, so the two may differ.
        /// </summary>
        public static void GunSelected(TierUpgradeConfig selectedGun)
        {
            var tierIndex = App.Tiers.GetTierIndex(selectedGun);
            var model = AnalyticsEventExtension.Create("gun_selected")
                .ST1("menu")
                .ST2(AnalyticsCategory.Menu.GetGun(tierIndex));

            SendEvent(model.ActiveGun(tierIndex)
                .ActiveArmor(selectedGun.CurrentLevelItem.armorItem.CurrentLevel)
                .ActiveMain(selectedGun.CurrentLevelItem.damageItem.CurrentLevel)
                .ActiveSide(selectedGun.CurrentLevelItem.sideDamageItem.CurrentLevel)
            );
        }

        /// <summary>
        /// Supplies ST3 for the gun upgrade events. An undefined UpgradeType throws
        /// ArgumentOutOfRangeException before sending.
        /// </summary>
        private static string GetUgradeType(UpgradeType upgradeType)
        {
            switch (upgradeType)
            {
                case UpgradeType.Armor:
                {
                    return "armor";
                }
                case UpgradeType.Main:
                {
                    return "main";
                }
                case UpgradeType.Side:
                {
                    return "side";
                }
                default:
                {
                    throw new ArgumentOutOfRangeException(nameof(upgradeType), upgradeType, null);
                }
            }
        }

        /// <summary>
        /// Hard and soft currency upgrades differ only in event name (gun_trade_hc versus
        /// gun_trade_sc). Value is upgradeLevel as given. The Active fields are read from
        /// selectedGun during this call, so whether they already include the new level depends on
        /// when the caller invokes it.
        /// </summary>
        public static void GunUpgradeHardCurrency(int upgradeLevel, UpgradeType upgradeType,
            TierUpgradeConfig selectedGun)
        {
            var tierIndex = App.Tiers.GetTierIndex(selectedGun);
            var model = AnalyticsEventExtension.Create("gun_trade_hc")
                .ST1("menu")
                .ST2(AnalyticsCategory.Menu.GetGun(tierIndex))
                .ST3(GetUgradeType(upgradeType))
                .Value(upgradeLevel);

            SendEvent(model.ActiveGun(tierIndex)
                .ActiveArmor(selectedGun.CurrentLevelItem.armorItem.CurrentLevel)
                .ActiveMain(selectedGun.CurrentLevelItem.damageItem.CurrentLevel)
                .ActiveSide(selectedGun.CurrentLevelItem.sideDamageItem.CurrentLevel)
            );
        }

        public static void GunUpgradeSoftCurrency(int upgradeLevel, UpgradeType upgradeType,
            TierUpgradeConfig selectedGun)
        {
            var tierIndex = App.Tiers.GetTierIndex(selectedGun);
            var model = AnalyticsEventExtension.Create("gun_trade_sc")
                .ST1("menu")
                .ST2(AnalyticsCategory.Menu.GetGun(tierIndex))
                .ST3(GetUgradeType(upgradeType))
                .Value(upgradeLevel);

            SendEvent(model.ActiveGun(tierIndex)
                .ActiveArmor(selectedGun.CurrentLevelItem.armorItem.CurrentLevel)
                .ActiveMain(selectedGun.CurrentLevelItem.damageItem.CurrentLevel)
                .ActiveSide(selectedGun.CurrentLevelItem.sideDamageItem.CurrentLevel)
            );
        }

        public static void TechShow()
        {
            var model = AnalyticsEventExtension.Create("tech")
                .ST1("menu")
                .ST2("main");

            SendEvent(model);
        }

        /// <summary>
        /// The five tech boosts (score, damage, magnet, nitro, health) share ST1 menu and ST2 tech.
        /// ST3 repeats the boost kind and Value holds the level passed in.
        /// </summary>
        public static void ScoreBoostUpgrade(int upgradeLevel)
        {
            var model = AnalyticsEventExtension.Create("score_trade_sc")
                .ST1("menu")
                .ST2("tech")
                .ST3("score")
                .Value(upgradeLevel);

            SendEvent(model);
        }

        public static void DamageBoostUpgrade(int upgradeLevel)
        {
            var model = AnalyticsEventExtension.Create("damage_trade_sc")
                .ST1("menu")
                .ST2("tech")
                .ST3("damage")
                .Value(upgradeLevel);

            SendEvent(model);
        }

        public static void MagnetBoostUpgrade(int upgradeLevel)
        {
            var model = AnalyticsEventExtension.Create("magnet_trade_sc")
                .ST1("menu")
                .ST2("tech")
                .ST3("magnet")
                .Value(upgradeLevel);

            SendEvent(model);
        }

        public static void NitroBoostUpgrade(int upgradeLevel)
        {
            var model = AnalyticsEventExtension.Create("nitro_trade_sc")
                .ST1("menu")
                .ST2("tech")
                .ST3("nitro")
                .Value(upgradeLevel);

            SendEvent(model);
        }
        
        public static void HealthBoostUpgrade(int upgradeLevel)
        {
            var model = AnalyticsEventExtension.Create("health_trade_sc")
                .ST1("menu")
                .ST2("tech")
                .ST3("health")
                .Value(upgradeLevel);

            SendEvent(model);
        }

        #endregion

        #region Gameplay

        /// <summary>
        /// Empty-fuel window events share ST2 empty_fuel. Only the refill event carries a Value,
        /// the hard currency cost.
        /// </summary>
        public static void ShowEmptyFuelWindow()
        {
            var model = AnalyticsEventExtension.Create("empty_fuel_window")
                .ST1("menu")
                .ST2("empty_fuel");

            SendEvent(model);
        }

        public static void SkipEmptyFuelWindow()
        {
            var model = AnalyticsEventExtension.Create("wait_click")
                .ST1("menu")
                .ST2("empty_fuel");

            SendEvent(model);
        }

        public static void EmptyFuelWindowRefill(int hardCurrencyCost)
        {
            var model = AnalyticsEventExtension.Create("fuel_trade_hc")
                .ST1("menu")
                .ST2("empty_fuel")
                .Value(hardCurrencyCost);

            SendEvent(model);
        }

        public static void EmptyFuelAdPlayClicked()
        {
            var model = AnalyticsEventExtension.Create("play_clicked")
                .ST1("menu")
                .ST2("empty_fuel");

            SendEvent(model);
        }


        /// <summary>
        /// Holds the last source given to SetShopWndowSource and keeps it across shop openings
        /// until it is set again. Before any call it is MainMenu, the enum's zero value, so
        /// OnShopWindowShow reports main if nothing set it.
        /// </summary>
        private static ShopWindowSource shopWindowSource;

        /// <summary>
        /// Call this before the shop window shows; OnShopWindowShow reads this field instead of
        /// taking a parameter.
        /// </summary>
        public static void SetShopWndowSource(ShopWindowSource activationSource)
        {
            shopWindowSource = activationSource;
        }

        /// <summary>
        /// Turns the stored source into ST2: MainMenu gives main and PlusSign gives plus_sign. A
        /// value outside both cases matches no case, and the event is still sent with source left
        /// at its initial value.
        /// </summary>
        public static void OnShopWindowShow()
        {
            var source = string.Empty;
            switch (shopWindowSource)
            {
                case ShopWindowSource.MainMenu:
                {
                    source = "main";
                    break;
                }
                case ShopWindowSource.PlusSign:
                {
                    source = "plus_sign";
                    break;
                }
            }

            var model = AnalyticsEventExtension.Create("shop")
                .ST1("menu")
                .ST2(source);

            SendEvent(model);
        }

        /// <summary>
        /// Refill and max-fuel purchases both record the hard currency cost in Value; only their
        /// event names separate them.
        /// </summary>
        public static void ShopRefillFuel(int hardCurrencyCost)
        {
            var model = AnalyticsEventExtension.Create("shop_refill_trade_hc")
                .ST1("menu")
                .ST2("shop")
                .Value(hardCurrencyCost);

            SendEvent(model);
        }

        public static void ShopMoreMaxFuel(int hardCurrencyCost)
        {
            var model = AnalyticsEventExtension.Create("max_fuel_trade_hc")
                .ST1("menu")
                .ST2("shop")
                .Value(hardCurrencyCost);

            SendEvent(model);
        }

        /// <summary>
        /// Unlike the other mappers, this one chooses the event name itself. None maps to
        /// cash_not_set instead of throwing, so only values outside 0 to 3 raise
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static string GetCashTradeEventName(ShopCashTradeType tradeType)
        {
            switch (tradeType)
            {
                case ShopCashTradeType.None:
                {
                    return "cash_not_set";
                }
                case ShopCashTradeType.Small:
                {
                    return "cash_small_trade_hc";
                }
                case ShopCashTradeType.Medium:
                {
                    return "cash_medium_trade_hc";
                }
                case ShopCashTradeType.Big:
                {
                    return "cash_big_trade_hc";
                }
                default:
                {
                    throw new ArgumentOutOfRangeException(nameof(tradeType), tradeType, null);
                }
            }
        }

        /// <summary>
        /// Value is the hard currency spent, and the pack size lives only in the event name; for
        /// example, Medium gives cash_medium_trade_hc.
        /// </summary>
        public static void ShopBuySoftCurrency(int hardCurrencyCost, ShopCashTradeType type)
        {
            var model = AnalyticsEventExtension.Create(GetCashTradeEventName(type))
                .ST1("menu")
                .ST2("shop")
                .Value(hardCurrencyCost);

            SendEvent(model);
        }

        /// <summary>
        /// Main-menu navigation events (companions, world, quests, calendar, leaderboard) share ST1
        /// menu and ST2 main. Each button has its own event name.
        /// </summary>
        public static void CompanionsClick()
        {
            var model = AnalyticsEventExtension.Create("companions")
                .ST1("menu")
                .ST2("main");

            SendEvent(model);
        }

        public static void Worlds()
        {
            var model = AnalyticsEventExtension.Create("world")
                .ST1("menu")
                .ST2("main");

            SendEvent(model);
        }
        
        public static void Quests()
        {
            var model = AnalyticsEventExtension.Create("quests")
                .ST1("menu")
                .ST2("main");

            SendEvent(model);
        }
        
        public static void Calendar()
        {
            var model = AnalyticsEventExtension.Create("calendar")
                .ST1("menu")
                .ST2("main");

            SendEvent(model);
        }
        
        public static void Leaderboard()
        {
            var model = AnalyticsEventExtension.Create("leaderboard")
                .ST1("menu")
                .ST2("main");

            SendEvent(model);
        }

        /// <summary>
        /// The fullest gameplay event. It carries sensitivity from settings, the current world
        /// level, rounded experience and the active gun state from App.TierUpgrade, all read at
        /// call time.
        /// </summary>
        public static void GameplayStarted()
        {
            var model = AnalyticsEventExtension.Create("game_started")
                .ST1("gameplay")
                .Sensitivity(App.PlayerProfile.SettingsData.InputSensitivity)
                .World(App.Worlds.CurrentLevel)
                .Exp(MathfUtils.RoundToNearest(MApi.Leveling.GetCurrentExperience(), 1))
                .ActiveGun(App.Tiers.GetTierIndex(App.TierUpgrade))
                .ActiveArmor(App.TierUpgrade.CurrentLevelItem.armorItem.CurrentLevel)
                .ActiveMain(App.TierUpgrade.CurrentLevelItem.damageItem.CurrentLevel)
                .ActiveSide(App.TierUpgrade.CurrentLevelItem.sideDamageItem.CurrentLevel);

            SendEvent(model);
        }

        /// <summary>
        /// The score fields come from scoreData: totalScore, enemysScore and bonusScore feed Score,
        /// EnemiesScore and BonusScore. The total is passed in, not computed, so 100 enemy plus 20
        /// bonus is not checked against a total of 120.
        /// </summary>
        public static void GameplayFinished(ScoreAnalyticsData scoreData)
        {
            var model = AnalyticsEventExtension.Create("game_finished")
                .ST1("gameplay")
                .World(App.Worlds.CurrentLevel)
                .Exp(MathfUtils.RoundToNearest(MApi.Leveling.GetCurrentExperience(), 1))
                .Score(scoreData.totalScore)
                .EnemiesScore(scoreData.enemysScore)
                .BonusScore(scoreData.bonusScore);

            SendEvent(model);
        }

        /// <summary>
        /// Supplies ST2 for the three continue events. An undefined ContinueType throws
        /// ArgumentOutOfRangeException before sending.
        /// </summary>
        private static string GetContinueTypeValue(ContinueType type)
        {
            switch (type)
            {
                case ContinueType.Ad:
                {
                    return "ad_for_continue";
                }
                case ContinueType.Hc:
                {
                    return "hc_for_continue";
                }
                default:
                {
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
                }
            }
        }

        /// <summary>
        /// ContinueShown carries Exp, while the click and skip events do not. Only the click
        /// carries a Value, the hard currency cost, and that parameter is required for both
        /// continue types.
        /// </summary>
        public static void ContinueShown(ContinueType continueType, ScoreAnalyticsData scoreData)
        {
            var model = AnalyticsEventExtension.Create("continue_shown")
                .ST1("gameplay")
                .ST2(GetContinueTypeValue(continueType))
                .World(App.Worlds.CurrentLevel)
                .Exp(MathfUtils.RoundToNearest(MApi.Leveling.GetCurrentExperience(), 1))
                .Score(scoreData.totalScore)
                .EnemiesScore(scoreData.enemysScore)
                .BonusScore(scoreData.bonusScore);

            SendEvent(model);
        }

        public static void ContinueClicked(int hardCurrencyCost, ContinueType continueType, ScoreAnalyticsData scoreData)
        {
            var model = AnalyticsEventExtension.Create("continue_click")
                .ST1("gameplay")
                .ST2(GetContinueTypeValue(continueType))
                .Value(hardCurrencyCost)
                .World(App.Worlds.CurrentLevel)
                .Score(scoreData.totalScore)
                .EnemiesScore(scoreData.enemysScore)
                .BonusScore(scoreData.bonusScore);

            SendEvent(model);
        }

        public static void ContinueSkipped(ContinueType continueType, ScoreAnalyticsData scoreData)
        {
            var model = AnalyticsEventExtension.Create("continue_skip")
                .ST1("gameplay")
                .ST2(GetContinueTypeValue(continueType))
                .World(App.Worlds.CurrentLevel)
                .Score(scoreData.totalScore)
                .EnemiesScore(scoreData.enemysScore)
                .BonusScore(scoreData.bonusScore);

            SendEvent(model);
        }

        /// <summary>
        /// The event name is built from deathNumber by AnalyticsCategory.Gameplay.GetDeath, so each
        /// death count becomes its own event. The killer string is attached through Killer as
        /// given.
        /// </summary>
        public static void PlayerDeath(int deathNumber, ScoreAnalyticsData scoreData, string killer)
        {
            var model = AnalyticsEventExtension.Create(AnalyticsCategory.Gameplay.GetDeath(deathNumber))
                .ST1("gameplay")
                .World(App.Worlds.CurrentLevel)
                .Score(scoreData.totalScore)
                .EnemiesScore(scoreData.enemysScore)
                .BonusScore(scoreData.bonusScore)
                .Killer(killer);

            SendEvent(model);
        }

        /// <summary>
        /// Summary events share ST2 summary. Shown and close both carry Exp, and close also carries
        /// the three score fields.
        /// </summary>
        public static void OnSummaryWindowShown()
        {
            var model = AnalyticsEventExtension.Create("summary_shown")
                .ST1("gameplay")
                .ST2("summary")
                .World(App.Worlds.CurrentLevel)
                .Exp(MathfUtils.RoundToNearest(MApi.Leveling.GetCurrentExperience(), 1));

            SendEvent(model);
        }

        /// <summary>
        /// Clicking or skipping the double offer attaches the same prize fields plus World; only
        /// the event name (double_click or dont_double) differs.
        /// </summary>
        public static void OnDoubleCashClicked(PrizeAnalyticsData prizeData)
        {
            var model = AnalyticsEventExtension.Create("double_click")
                .ST1("gameplay")
                .ST2("summary");

            SendEvent(model.PrizeSoftCurrency(prizeData.softCurrencyPrize)
                .PrizeHardCurrency(prizeData.hardCurrencyPrize)
                .PrizeFuel(prizeData.energyPrize)
                .World(App.Worlds.CurrentLevel)
            );
        }

        public static void OnDoubleCashSkipped(PrizeAnalyticsData prizeData)
        {
            var model = AnalyticsEventExtension.Create("dont_double")
                .ST1("gameplay")
                .ST2("summary");

            SendEvent(model.PrizeSoftCurrency(prizeData.softCurrencyPrize)
                .PrizeHardCurrency(prizeData.hardCurrencyPrize)
                .PrizeFuel(prizeData.energyPrize)
                .World(App.Worlds.CurrentLevel)
            );
        }

        public static void OnMotivationWindowShown(ScoreAnalyticsData scoreData)
        {
            var model = AnalyticsEventExtension.Create("motivation_shown")
                .ST1("gameplay")
                .ST2("motivation")
                .World(App.Worlds.CurrentLevel)
                .Score(scoreData.totalScore)
                .EnemiesScore(scoreData.enemysScore)
                .BonusScore(scoreData.bonusScore);

            SendEvent(model);
        }

        /// <summary>
        /// Bonus shown and bonus granted attach both prize and score data, while bonus_close
        /// carries score data only.
        /// </summary>
        public static void OnBonusWindowShown(PrizeAnalyticsData prizeData, ScoreAnalyticsData scoreData)
        {
            var model = AnalyticsEventExtension.Create("bonus_shown")
                .ST1("gameplay")
                .ST2("bonus");

            SendEvent(model.PrizeSoftCurrency(prizeData.softCurrencyPrize)
                .PrizeHardCurrency(prizeData.hardCurrencyPrize)
                .PrizeFuel(prizeData.energyPrize)
                .World(App.Worlds.CurrentLevel)
                .Score(scoreData.totalScore)
                .EnemiesScore(scoreData.enemysScore)
                .BonusScore(scoreData.bonusScore)
            );
        }

        public static void OnBonusGranted(PrizeAnalyticsData prizeData, ScoreAnalyticsData scoreData)
        {
            var model = AnalyticsEventExtension.Create("bonus_granted")
                .ST1("gameplay")
                .ST2("bonus");

            SendEvent(model.PrizeSoftCurrency(prizeData.softCurrencyPrize)
                .PrizeHardCurrency(prizeData.hardCurrencyPrize)
                .PrizeFuel(prizeData.energyPrize)
                .World(App.Worlds.CurrentLevel)
                .Score(scoreData.totalScore)
                .EnemiesScore(scoreData.enemysScore)
                .BonusScore(scoreData.bonusScore)
            );
        }


        public static void OnBonusClose(ScoreAnalyticsData scoreData)
        {
            var model = AnalyticsEventExtension.Create("bonus_close")
                .ST1("gameplay")
                .ST2("bonus")
                .World(App.Worlds.CurrentLevel)
                .Score(scoreData.totalScore)
                .EnemiesScore(scoreData.enemysScore)
                .BonusScore(scoreData.bonusScore);

            SendEvent(model);
        }

        public static void OnSummaryClose(ScoreAnalyticsData scoreData)
        {
            var model = AnalyticsEventExtension.Create("summary_close")
                .ST1("gameplay")
                .ST2("summary")
                .World(App.Worlds.CurrentLevel)
                .Exp(MathfUtils.RoundToNearest(MApi.Leveling.GetCurrentExperience(), 1))
                .Score(scoreData.totalScore)
                .EnemiesScore(scoreData.enemysScore)
                .BonusScore(scoreData.bonusScore);

            SendEvent(model);
        }

        /// <summary>
        /// World and experience are read at call time, so the experience reported depends on
        /// whether the level-up has already been applied when this runs.
        /// </summary>
        public static void LevelUp()
        {
            var model = AnalyticsEventExtension.Create("level_up")
                .ST1("gameplay")
                .ST2("summary")
                .World(App.Worlds.CurrentLevel)
                .Exp(MathfUtils.RoundToNearest(MApi.Leveling.GetCurrentExperience(), 1));

            SendEvent(model);
        }

        /// <summary>
        /// prizeData can be built with PrizeAnalyticsData.ParseLevelingReward from the level's
        /// reward list. World and rounded experience are read at call time.
        /// </summary>
        public static void LevelUpReward(PrizeAnalyticsData prizeData)
        {
            var model = AnalyticsEventExtension.Create("level_up_reward")
                .ST1("gameplay")
                .ST2("summary");

            SendEvent(model.PrizeSoftCurrency(prizeData.softCurrencyPrize)
                .PrizeHardCurrency(prizeData.hardCurrencyPrize)
                .PrizeFuel(prizeData.energyPrize)
                .World(App.Worlds.CurrentLevel)
                .Exp(MathfUtils.RoundToNearest(MApi.Leveling.GetCurrentExperience(), 1))
            );
        }
        
        /// <summary>
        /// Same fields as LevelUpReward, but with ST2 world.
        /// </summary>
        public static void WorldRewardGranted(PrizeAnalyticsData prizeData)
        {
            var model = AnalyticsEventExtension.Create("world_reward")
                .ST1("gameplay")
                .ST2("world");

            SendEvent(model.PrizeSoftCurrency(prizeData.softCurrencyPrize)
                .PrizeHardCurrency(prizeData.hardCurrencyPrize)
                .PrizeFuel(prizeData.energyPrize)
                .World(App.Worlds.CurrentLevel)
                .Exp(MathfUtils.RoundToNearest(MApi.Leveling.GetCurrentExperience(), 1))
            );
        }

        #endregion

        /// <summary>
        /// Built with AnalyticsMonetizationEvent.Create directly, with the value in cents and an
        /// sku parameter taken from HBIAnalyticsConfig. That config is fetched through
        /// MApi.Utils.GetConfig on every call. The event goes to AppsFlyer only, apart from
        /// IapCompleted, which uses the default set.
        /// </summary>
        public static void AppsFlyerPurchase(int valueInCents)
        {
            var model = AnalyticsMonetizationEvent.Create("af_purchase", valueInCents)
                .Parameter("sku", MApi.Utils.GetConfig<HBIAnalyticsConfig>().Sku);
            
            SendMonetizationEvent((AnalyticsMonetizationEvent) model, ServiceType.Appsflyer);
        }

        #endregion

        #region Service methods

        /// <summary>
        /// Default routing is HBI, Firebase and Unity Analytics; only calls that pass
        /// ServiceType.All or Appsflyer reach AppsFlyer. Each event method in this class ends here
        /// or in SendMonetizationEvent.
        /// </summary>
        private static void SendEvent(AnalyticsEvent analyticsEvent,
            ServiceType serviceType = ServiceType.HbiAndFirebaseAndUnity)
        {
            HAnalytics.LogEvent(analyticsEvent, GetServices(serviceType));
        }

        /// <summary>
        /// Monetization counterpart of SendEvent with the same default routing. Callers pass an
        /// event already cast to AnalyticsMonetizationEvent.
        /// </summary>
        private static void SendMonetizationEvent(
            AnalyticsMonetizationEvent analyticsEvent,
            ServiceType serviceType = ServiceType.HbiAndFirebaseAndUnity)
        {
            HAnalytics.LogMonetizationEvent(analyticsEvent, GetServices(serviceType));
        }

        /// <summary>
        /// Turns a routing choice into the service identifiers HAnalytics receives. A new array is
        /// allocated on each call, so no list is shared between events. The All array is the
        /// default list plus apps_flyer, so a service added to one case likely belongs in the
        /// other.
        /// </summary>
        private static string[] GetServices(ServiceType serviceType)
        {
            switch (serviceType)
            {
                case ServiceType.HbiAndFirebaseAndUnity:
                {
                    return new[] {"hbi", "firebase", "unity_analytics"};
                }
                case ServiceType.Appsflyer:
                {
                    return new[] {"apps_flyer"};
                }
                case ServiceType.All:
                {
                    return new[] {"hbi", "firebase", "apps_flyer", "unity_analytics"};
                }
                default:
                {
                    throw new ArgumentOutOfRangeException(nameof(serviceType), serviceType, null);
                }
            }
        }

        #endregion

        /// <summary>
        /// None is the zero value and so what an unset field of this type holds;
        /// GetCashTradeEventName maps it to cash_not_set.
        /// </summary>
        public enum ShopCashTradeType
        {
            None,
            Small,
            Medium,
            Big
        }

        /// <summary>
        /// Ad and Hc select the ST2 tags ad_for_continue and hc_for_continue.
        /// </summary>
        public enum ContinueType
        {
            Ad,
            Hc
        }

        public enum ShopWindowSource
        {
            MainMenu,
            PlusSign,
        }

        public enum PurchaseWindow
        {
            Shop,
            EmptyFuelWindow
        }

        public enum UpgradeType
        {
            Armor,
            Main,
            Side
        }

        public enum VideoType
        {
            RewardedDouble,
            RewardedBonus,
            RewardedFuel,
            RewardedContinue,
            Interstitial
        }

        /// <summary>
        /// Plain value carrier whose scores are all 0 in a new instance. Nothing ties totalScore to
        /// the other two fields.
        /// </summary>
        public struct ScoreAnalyticsData
        {
            public int totalScore;
            public int enemysScore;
            public int bonusScore;
        }

        /// <summary>
        /// A value type, so passing it copies all three fields. energyPrize is reported through
        /// PrizeFuel.
        /// </summary>
        public struct PrizeAnalyticsData
        {
            public int softCurrencyPrize;
            public int hardCurrencyPrize;
            public int energyPrize;

            /// <summary>
            /// Sums the rewards by kind into a fresh instance. For example, soft 100, hard 5 and
            /// soft 50 give soft 150, hard 5, energy 0. With no arguments the loop is skipped and
            /// every field stays 0; a null array makes foreach throw NullReferenceException.
            /// </summary>
            public static PrizeAnalyticsData ParseLevelingReward(params LevelingRewardData[] rewards)
            {
                var prizeData = new PrizeAnalyticsData();
                foreach (var reward in rewards)
                {
                    // AddReward returns a value with at most one nonzero field, and the + operator
                    // adds it field by field.
                    prizeData += AddReward(reward);
                }

                return prizeData;
            }

            /// <summary>
            /// Matches on the runtime type of rewardData.reward: soft, hard and energy rewards copy
            /// count into the matching field. Any other reward type, or a null reward, matches no
            /// case and returns all zeros, so it adds nothing to the total.
            /// </summary>
            private static PrizeAnalyticsData AddReward(LevelingRewardData rewardData)
            {
                var prizeData = new PrizeAnalyticsData();
                switch (rewardData.reward)
                {
                    case SoftCurrencyReward _:
                    {
                        prizeData.softCurrencyPrize = rewardData.count;
                        break;
                    }
                    case HardCurrencyReward _:
                    {
                        prizeData.hardCurrencyPrize = rewardData.count;
                        break;
                    }
                    case EnergyReward _:
                    {
                        prizeData.energyPrize = rewardData.count;
                        break;
                    }
                }

                return prizeData;
            }

            /// <summary>
            /// p1 is a copy, so adding into it and returning it leaves the caller's operands
            /// unchanged. These are plain int additions; in C#'s default unchecked context, a sum
            /// past int.MaxValue wraps to a negative number.
            /// </summary>
            public static PrizeAnalyticsData operator +(PrizeAnalyticsData p1, PrizeAnalyticsData p2)
            {
                p1.softCurrencyPrize += p2.softCurrencyPrize;
                p1.hardCurrencyPrize += p2.hardCurrencyPrize;
                p1.energyPrize += p2.energyPrize;
                return p1;
            }
        }

        /// <summary>
        /// Private, so routing is chosen only inside this class. HbiAndFirebaseAndUnity is the zero
        /// value and the default parameter of both send methods.
        /// </summary>
        private enum ServiceType
        {
            HbiAndFirebaseAndUnity,
            Appsflyer,
            All,
        }

        #region Companions

        /// <summary>
        /// Passes string.Empty as the companion name. Value holds the currency paid, or 0 when the
        /// argument is omitted.
        /// </summary>
        public static void OpenLootboxClicked(int currencyAmountPaid = 0)
        {
            LogCompanionMenuEvent("open_click", string.Empty, currencyAmountPaid);
        }

        /// <summary>
        /// Here and in CompanionSoftCurrencyUpgrade, Value holds the companion level, not a cost.
        /// </summary>
        public static void CompanionLootboxDrawn(string companionName, int companionLevel)
        {
            LogCompanionMenuEvent("companion_drawn", companionName, companionLevel);
        }

        public static void CompanionSoftCurrencyUpgrade(string companionName, int companionLevel)
        {
            LogCompanionMenuEvent("companion_trade_sc", companionName, companionLevel);
        }

        /// <summary>
        /// Shared builder for the companion events: ST1 menu, ST2 companions, ST3 the name, Value
        /// as given, sent with the default routing.
        /// </summary>
        private static void LogCompanionMenuEvent(string eventName, string companionName, int eventValue)
        {
            var model = AnalyticsEventExtension.Create(eventName)
                .ST1("menu")
                .ST2("companions")
                .ST3(companionName)
                .Value(eventValue);
            
            SendEvent(model);
        }

        #endregion
    }
}
