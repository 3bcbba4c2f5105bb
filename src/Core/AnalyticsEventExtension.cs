/*
 * Builds analytics events that carry a shared snapshot of player and session state. Create and
 * CreateMonetization wrap the library factories and pass the new event through
 * AddCommonParameters. That method reads global app state at the moment of the call: profile
 * counters, connectivity, rewarded-ad readiness, currency balances, energy limit, level and the
 * group config. The remaining extension methods each attach one named parameter and return the
 * event, so they can be chained onto a created event.
 */
using Core.Application;
using Game.Core;
using FenteRa.Api;
using SELNOMEX.Analytics.API;
using SELNOMEX.AnalyticsHBI.Implementation;
using Shared;
using Ads = Shared.Ads;
using CurrencyTranslation = Shared.CurrencyTranslation;

namespace Core
{
    public static class AnalyticsEventExtension
    {
        /// <summary>
        /// Common parameters are captured here, so they reflect game state at creation time rather
        /// than at any later point.
        /// </summary>
        public static AnalyticsEvent Create(string eventName)
        {
            return AddCommonParameters(AnalyticsEvent.Create(eventName));
        }

        public static AnalyticsMonetizationEvent CreateMonetization(string eventName, int cents)
        {
            // The cents value goes straight to the library factory. AddCommonParameters returns
            // the same instance it was given, so the as cast gets back the monetization event.
            return AddCommonParameters(AnalyticsMonetizationEvent.Create(eventName, cents)) as AnalyticsMonetizationEvent;
        }

        /// <summary>
        /// Only called directly from the two factories. The chain's result is discarded and the
        /// original instance is returned, so this relies on Parameter adding to the event in place.
        /// </summary>
        private static AnalyticsEvent AddCommonParameters(this AnalyticsEvent analyticsEvent)
        {
            // Every value comes from static app services, so events should only be created once
            // those services are set up. "online" is true only when the reachability status is
            // NetVerified; any other status reports false.
            analyticsEvent.Parameter("sku", MApi.Utils.GetConfig<HBIAnalyticsConfig>().Sku)
                .Parameter("sessions", App.PlayerProfile.AnalyticsData.SessionsCount)
                .Parameter("games", App.PlayerProfile.AnalyticsData.GamesCount)
                .Parameter("online",
                    InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.NetVerified)
                .Parameter("video_available", Ads.RewardedAds.IsAdReady)
                .Parameter("soft_currency", App.Economy.GetCurrency(CurrencyTranslation.CurrencyType.SoftCurrency).amount)
                .Parameter("hard_currency", App.Economy.GetCurrency(CurrencyTranslation.CurrencyType.HardCurrency).amount)
                .Parameter("fuel", App.Economy.GetCurrency(CurrencyTranslation.CurrencyType.Energy).amount)
                .Parameter("max_fuel", App.Energy.EnergyLimit)
                .Parameter("player_level", MApi.Leveling.GetCurrentLevel());

            // The group parameter is optional: a null or empty group name leaves the axgroup key
            // off the event entirely rather than sending an empty value.
            var abGroupName = MApi.Utils.GetConfig<ABGroupConfig>().Group;
            if (!string.IsNullOrEmpty(abGroupName))
            {
                analyticsEvent.Parameter("axgroup", abGroupName);
            }
            
            return analyticsEvent;
        }

        /// <summary>
        /// Each helper below adds one fixed key and returns the event for chaining; calling one
        /// twice on the same event passes that key to Parameter twice.
        /// </summary>
        public static AnalyticsEvent Sensitivity(this AnalyticsEvent analyticsEvent, float sensitivity)
        {
            return analyticsEvent.Parameter("sensitivity", sensitivity);
        }

        public static AnalyticsEvent PrizeSoftCurrency(this AnalyticsEvent analyticsEvent, int value)
        {
            return analyticsEvent.Parameter("prize_soft_currency", value);
        }
    
        public static AnalyticsEvent PrizeHardCurrency(this AnalyticsEvent analyticsEvent, int value)
        {
            return analyticsEvent.Parameter("prize_hard_currency", value);
        }
    
        public static AnalyticsEvent PrizeFuel(this AnalyticsEvent analyticsEvent, int value)
        {
            return analyticsEvent.Parameter("prize_fuel", value);
        }
    
        public static AnalyticsEvent World(this AnalyticsEvent analyticsEvent, int value)
        {
            return analyticsEvent.Parameter("world", value);
        }
    
        public static AnalyticsEvent Exp(this AnalyticsEvent analyticsEvent, int value)
        {
            return analyticsEvent.Parameter("exp", value);
        }
    
        public static AnalyticsEvent Score(this AnalyticsEvent analyticsEvent, int value)
        {
            return analyticsEvent.Parameter("score", value);
        }
    
        public static AnalyticsEvent EnemiesScore(this AnalyticsEvent analyticsEvent, int value)
        {
            return analyticsEvent.Parameter("enemies_score", value);
        }
    
        public static AnalyticsEvent BonusScore(this AnalyticsEvent analyticsEvent, int value)
        {
            return analyticsEvent.Parameter("bonus_score", value);
        }
    
        public static AnalyticsEvent ActiveGun(this AnalyticsEvent analyticsEvent, int value)
        {
            return analyticsEvent.Parameter("active_gun", value);
        }
    
        public static AnalyticsEvent ActiveArmor(this AnalyticsEvent analyticsEvent, int value)
        {
            return analyticsEvent.Parameter("active_armor", value);
        }
    
        public static AnalyticsEvent ActiveMain(this AnalyticsEvent analyticsEvent, int value)
        {
            return analyticsEvent.Parameter("active_main", value);
        }
    
        public static AnalyticsEvent ActiveSide(this AnalyticsEvent analyticsEvent, int value)
        {
            return analyticsEvent.Parameter("active_side", value);
        }
        
        public static AnalyticsEvent Killer(this AnalyticsEvent analyticsEvent, string value)
        {
            return analyticsEvent.Parameter("killer", value);
        }
    }
}
