/*
 * Tracks a renewable energy currency. The amount is held in App.Economy, while the extra limit,
 * the unlimited flag and the last renew time are stored in the player profile. The constructor
 * loads EnergyConfig, resolves the currency type and credits energy earned while the app was
 * closed. Update must be called by the owner to add a renew step each time the interval since
 * LastRenewTime passes. Every grant goes through AddEnergy, which moves that time forward and so
 * restarts the countdown. ConsumeEnergy charges one game's cost unless play is free.
 */
using System;
using Core.Application;
using static Core.Analytics;
using FenteRa.Api;
using Game.Utils;
using UnityEngine;
using Shared.CurrencyTranslation;

namespace Shared.Energy
{
    public class EnergyController
    {
        private readonly CurrencyType energyType;
        private readonly Game.PlayerProfile.PlayerProfile playerProfile;
        private readonly EnergyConfig cfg;
        private readonly CurrencyWrapper economy;

        public Action OnLimitIncreased;

        /// <summary>
        /// Seconds left until the next renew step. Only Update sets it, and it keeps its last value
        /// while energy is full.
        /// </summary>
        public long TimeToRenew { get; private set; }
        public long TimeToPlay
        {
            get
            {
                // For example, with 1 energy, 3 per game and 60 s per step, energyNeeded is 2 and
                // the result is TimeToRenew + 60. The result is 0 when enough energy is already
                // held.
                int energyNeeded = cfg.EnergyPerGame - CurrentEnergy;
                return energyNeeded > 0 ? TimeToRenew + cfg.TimeInSecondsToRenewEnergyPoint * (energyNeeded - 1) : 0;
            }
        }
        public bool IsEnergyFull => CurrentEnergy >= EnergyLimit;
        public int EnergyLimit => cfg.DefaultRenewableEnergyLimit + ExtraEnergy;
        public bool IsUnlimited
        {
            get => App.PlayerProfile.IsEnergyUnlimited;
            private set => App.PlayerProfile.IsEnergyUnlimited = value;
        }

        private int ExtraEnergy
        { 
            get => App.PlayerProfile.ExtraEnergyUnits;
            set => App.PlayerProfile.ExtraEnergyUnits = value;
        }
        
        private long LastRenewTime
        {
            get => App.PlayerProfile.LastEnergyRenewTime;
            set => App.PlayerProfile.LastEnergyRenewTime = value;
        }

        #region Properties

        private int CurrentEnergy => App.Economy.GetCurrency(energyType).amount;
        private static long CurrentTimestamp => DateTimeUtils.ToTimestamp(DateTime.UtcNow);
        
        #endregion
        
        public EnergyController()
        {
            cfg = MApi.Utils.GetConfig<EnergyConfig>();
            energyType = App.Economy.GetCurrencyTypeById(cfg.EnergyCurrencyID);
            AddIdleTimeEnergy();
        }
        
        public void SetUnlimited()
        {
            IsUnlimited = true;
            OnLimitIncreased?.Invoke();
            FillEnergy();
        }

        private void AddIdleTimeEnergy()
       {
           // Counts the whole intervals since the last renew and multiplies by the energy per
           // step, clamped to the space left. For example, 250 s at 60 s per step and 2 per step
           // gives 4 × 2 = 8, cut to 5 if only 5 more fit. AddEnergy ignores any result that is
           // not positive.
           var energyAmount = Mathf.Clamp(
               Mathf.FloorToInt((float)(CurrentTimestamp - LastRenewTime) / cfg.TimeInSecondsToRenewEnergyPoint) * cfg.EnergyPerRenew,
               0, 
               EnergyLimit - CurrentEnergy);
           
           // Passing the current time restarts the countdown from now. When nothing is added,
           // AddEnergy returns early and LastRenewTime keeps its old value.
           AddEnergy(energyAmount, CurrentTimestamp);
       }

        public void Update()
        {
            // No countdown runs while energy is full; ConsumeEnergy restarts it when a game is
            // paid for from a full pool.
            if (IsEnergyFull)
                return;

            TimeToRenew = LastRenewTime + cfg.TimeInSecondsToRenewEnergyPoint - CurrentTimestamp;
            // Adds at most one step per call, capped to the space left. AddEnergy then sets
            // LastRenewTime to now, so a long gap yields only one step here.
            if (TimeToRenew <= 0)
                AddEnergy(Mathf.Min(cfg.EnergyPerRenew, EnergyLimit - CurrentEnergy));
        }

        public bool ConsumeEnergy()
        {
            // Unlimited play, and the first FreeEnergyGameCount games, cost nothing and leave the
            // balance untouched.
            if (IsUnlimited)
                return true;

            if (App.PlayerProfile.AnalyticsData.GamesCount < App.GameConfig.FreeEnergyGameCount )
                return true;
            
            // Read before spending: the timer was idle while full, so it must restart from now
            // rather than from an old LastRenewTime.
            var wasEnergyFull = IsEnergyFull;
            if (App.Economy.TryRemoveCurrency(energyType, cfg.EnergyPerGame))
            {
                if (wasEnergyFull)
                    LastRenewTime = CurrentTimestamp;
                return true;
            }

            return false;
        }


        public void FillEnergy()
        {
            // Tops up to the limit. When energy is already at or above the limit, nothing is added
            // and the timer is not reset.
            var energyAmount = EnergyLimit - CurrentEnergy;
            AddEnergy(energyAmount);
        }

        
        /// <summary>
        /// Every grant passes through here. A value that is not positive is ignored, so the timer
        /// never resets without a gain.
        /// </summary>
        private void AddEnergy(int value, long? timestamp = null)
        {
            if (value <= 0)
                return;
            App.Economy.AddCurrency(energyType, value);
            LastRenewTime = timestamp ?? CurrentTimestamp;
        }

        public void ExtendEnergyLimit(int value)
        {
            ExtraEnergy += value;
            OnLimitIncreased?.Invoke();
            // Grants the new slots as energy but keeps the existing LastRenewTime, so the running
            // countdown is unaffected.
            AddEnergy(value, LastRenewTime);
        }

        public PrizeAnalyticsData GetEnergyPerGameAnalytics()
        {
            return new PrizeAnalyticsData()
            {
                energyPrize = cfg.EnergyPerGame
            };
        }
    }
}
