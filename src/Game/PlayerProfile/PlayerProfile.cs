/*
 * Holds the player's saved state: name, selected tier, energy timing, high score, last world
 * level, lootbox count, and sub-records for ads, analytics, settings and onboarding. The fields
 * are private with [SerializeField] so Unity serialization stores them, and properties wrap them.
 * Setting the name or the tier raises a change event. The sub-records and the tier ID fill in
 * defaults when read while missing.
 */
using System;
using System.Linq;
using Core.Application;
using Game.Boosts;
using Game.Configs;
using Core;
using FenteRa.Api;
using Firebase.Analytics;
using UnityEngine.Events;
using Game.Utils;
using Game.Items.Upgrades;
using TinyJson;
using UnityEngine;
using UnityEngine.Purchasing.Security;

using UnityEngine.Purchasing;

namespace Game.PlayerProfile
{
    [System.Serializable]
    
    public class PlayerProfile
    {
        /// <summary>
        /// Raised on every assignment to PlayerName, even when the value does not change.
        /// </summary>
        public event Action<string> OnPlayerNameChanged;
        public event UnityAction OnSelectedTierChanged;
        /// <summary>
        /// New profiles start with this name until PlayerName is set.
        /// </summary>
        [SerializeField] private string playerName = "Player1";

        public string PlayerName
        {
            get => playerName;
            set
            {
                playerName = value;
                OnPlayerNameChanged?.Invoke(this.playerName);
            }
        }

        /// <summary>
        /// Null or empty here means no tier has been chosen yet. SelectedTierID then resolves it on
        /// read.
        /// </summary>
        [SerializeField] private string selectedTierID;
        [SerializeField] private long lastEnergyRenewTime;
        [SerializeField] private int extraEnergyUnits;
        [SerializeField] private PlayerAdsData playerAdsData;
        [SerializeField] private AnalyticsData analyticsData;
        [SerializeField] private SettingsData settingsData;
        [SerializeField] private OnboardingData onboardingData;
        [SerializeField] private bool isEnergyUnlimited;
        [SerializeField] private float highscore;

        public string SelectedTierID
        {
            get
            {
                // The getter writes the default back into the field, so it is stored, but
                // OnSelectedTierChanged is not raised for this.
                if (string.IsNullOrEmpty(selectedTierID))
                    selectedTierID = GetDefaultTierID();

                return selectedTierID;
            }
            
            set
            {
                selectedTierID = value;
                // Raised on every assignment. If an empty ID is assigned, the next read replaces
                // it with the default tier.
                OnSelectedTierChanged?.Invoke();
            }
        
        }
        
       
        public int LootboxOpenedCount
        {
            get => lootboxOpenedCount;
            set => lootboxOpenedCount = value;
        }
        
        public long LastEnergyRenewTime
        {
            get => lastEnergyRenewTime;
            set => lastEnergyRenewTime = value;
        }

        public int ExtraEnergyUnits
        {
            get => extraEnergyUnits;
            set => extraEnergyUnits = value;
        }

        /// <summary>
        /// The null check covers saved data that lacks this record. A fresh record is created once
        /// and reused after that.
        /// </summary>
        public PlayerAdsData PlayerAdsData => playerAdsData ?? (playerAdsData = new PlayerAdsData());

        public AnalyticsData AnalyticsData => analyticsData ?? (analyticsData = new AnalyticsData());

        public SettingsData SettingsData => settingsData ?? (settingsData = new SettingsData());

        public OnboardingData OnboardingData => onboardingData ?? (onboardingData = new OnboardingData());

        public bool IsEnergyUnlimited
        {
            get => isEnergyUnlimited;
            set => isEnergyUnlimited = value;
        }

        public float Highscore
        {
            get => highscore;
            set => highscore = value;
        }

        private string GetDefaultTierID()
        {
            // First throws InvalidOperationException when no tier is unlocked, so at least one
            // tier must be unlocked before the tier is read.
            var defaultTier = App.Tiers.tiers.First(x => x.IsUnlocked);
            return defaultTier.UpgradeID;
        }

        [SerializeField] private int lastWorldLevel;

        public int LastWorldLevel
        {
            get => lastWorldLevel; 
            set => lastWorldLevel = value;
        }

        [SerializeField]
        private int lootboxOpenedCount;
    }
    
    [System.Serializable]
    public class PlayerAdsData
    {
        [SerializeField] private int gamesInRowWithBonusAdWatched;

        public int GamesInRowWithBonusAdWatched
        {
            get => gamesInRowWithBonusAdWatched;
            set => gamesInRowWithBonusAdWatched = value;
        }

        [SerializeField] private int gamesInRowWithBonusAdDiscarded;

        public int GamesInRowWithBonusAdDiscarded
        {
            get => gamesInRowWithBonusAdDiscarded;
            set => gamesInRowWithBonusAdDiscarded = value;
        }

        [SerializeField] private int gamesInRowWithBonusAdBlocked;
        
        public int GamesInRowWithBonusAdBlocked
        {
            get => gamesInRowWithBonusAdBlocked;
            set => gamesInRowWithBonusAdBlocked = value;
        }
    }

    [System.Serializable]
    public class SettingsData
    {
        /// <summary>
        /// These defaults apply to new settings, including a record created lazily by SettingsData.
        /// </summary>
        [SerializeField] private bool soundOn = true;
        public bool SoundOn
        {
            get => soundOn;
            set => soundOn = value;
        }

        [SerializeField] private bool musicOn = true;
        public bool MusicOn
        {
            get => musicOn;
            set => musicOn = value;
        }

        /// <summary>
        /// Sensitivity defaults to 1 for new settings.
        /// </summary>
        [SerializeField] private float inputSensitivity = 1f;

        public float InputSensitivity
        {
            get => inputSensitivity;
            set => inputSensitivity = value;
        }
    }

    [System.Serializable]
    public class AnalyticsData
    {
        [SerializeField] private int sessionsCount;

        public int SessionsCount
        {
            get => sessionsCount;
            set => sessionsCount = value;
        }
        [SerializeField] private int gamesCount;

        public int GamesCount
        {
            get => gamesCount;
            set => gamesCount = value;
        }
        [SerializeField] private bool isPurchaseRestoredIos;

        public bool IsPurchaseRestoredIos
        {
            get => isPurchaseRestoredIos;
            set => isPurchaseRestoredIos = value;
        }
        [SerializeField] private bool isGdprAccepted;

        public bool IsGdprAccepted
        {
            get => isGdprAccepted;
            set => isGdprAccepted = value;
        }
    }

    [Serializable]
    public class OnboardingData
    {
        /// <summary>
        /// Starts false for new profiles and for a record created lazily by OnboardingData.
        /// </summary>
        [SerializeField] private bool worldsPanelShown = false;

        public bool WorldsPanelShown
        {
            get => worldsPanelShown;
            set => worldsPanelShown = value;
        }
    }
}
