/*
 * Acts as the app-wide hub: static properties hand out shared services, configs and the player
 * profile, most of them fetched or created on first access and cached in static fields, while the
 * loading screen and worlds controller come from the singleton instance's serialized fields. Unity
 * callbacks start analytics, count sessions, apply the saved mute settings, tick energy every
 * frame and save the profile on pause or quit.
 */
using Core.SceneManagement;
using Core.Sound;
using Game.Companions;
using Game.Configs;
using Game.Items.Upgrades;
using Game.PlayerProfile;
using Game.UI.Configs;
using Game.Utils;
using Game.Worlds;
using FenteRa.Api;
using SELNOMEX.Audio.API;
using SELNOMEX.Utils.Extensions;
using Shared.CurrencyTranslation;
using Shared.Energy;
using UnityEngine;

namespace Core.Application
{
    public class App : Singleton<App>
    {
        /// <summary>
        /// The profile is loaded and saved under this key, so renaming it makes the getter stop
        /// finding data saved under the old key.
        /// </summary>
        private const string PLAYER_PROFILE_DATA = "player_profile_data";
    
        
        private static PlayerProfile playerProfile;
        private static CurrencyWrapper currencyWrapper;
        private static EnergyController energyController;
        private static UIVisualEffectsManager uiEffectsManager;
        private static SoundController _soundController;
        private static GameConfig gameConfig;
        private static TierListConfig tierListConfig;
        private static CompanionsModel companionsController;

        [SerializeField] private WorldsController worldsController;
        [SerializeField] private LoadingScreen loadingScreen;
        
        
        /// <summary>
        /// Gets the data about the current player profile.
        /// </summary>
        /// <value>The data about the player profile.</value>
        public static PlayerProfile PlayerProfile
        {
            // Loads the profile from storage only while the cache is null; if storage also returns
            // null, a new default profile is created and cached, so the getter never returns null.
            get
            {
                if (playerProfile == null)
                {
                    playerProfile = MApi.Utils.GetData<PlayerProfile>(PLAYER_PROFILE_DATA);
                }

                if (playerProfile == null)
                {
                    playerProfile = new PlayerProfile();
                }

                return playerProfile;
            }
        }

        public static LoadingScreen LoadingScreen => Instance.loadingScreen;
        public static CurrencyWrapper Economy => currencyWrapper ??= new CurrencyWrapper();
        public static EnergyController Energy => energyController ??= new EnergyController();
        /// <summary>
        /// The Unity object truth test treats a destroyed component as missing and looks it up
        /// again among the children, which a plain ??= check would not do.
        /// </summary>
        public static SoundController Sound => _soundController ? _soundController : _soundController = Instance.GetComponentInChildren<SoundController>();
        public static UIVisualEffectsManager UIEffectsManager => uiEffectsManager ??= new UIVisualEffectsManager();
        public static GameConfig GameConfig => gameConfig ? gameConfig : gameConfig = MApi.Utils.GetConfig<GameConfig>();
        /// <summary>
        /// This is not cached: it is looked up on each access by the profile's current
        /// SelectedTierID, so it follows tier changes.
        /// </summary>
        public static TierUpgradeConfig TierUpgrade => MApi.Upgrades.GetConfig<TierUpgradeConfig>(PlayerProfile.SelectedTierID);
        public static TierListConfig Tiers => tierListConfig ? tierListConfig : tierListConfig = MApi.Utils.GetConfig<TierListConfig>();

        public static WorldsController Worlds => Instance.worldsController;
        public static CompanionsModel CompanionsController => companionsController ??= new CompanionsModel();
        
        private void Awake()
        {
            Analytics.Init();
            Analytics.Launch();
            DontDestroyOnLoad(this);
        }

        private void Start()
        {
            // A count of zero or less marks the first launch; the check must run before the
            // increment below, or first-open setup would never happen.
            if (PlayerProfile.AnalyticsData.SessionsCount <= 0)
            {
                OnFirstOpen();
            }             
            
            PlayerProfile.AnalyticsData.SessionsCount++;
            Analytics.LaunchOpened();
            ConfigureAudio();
        }


        private void OnFirstOpen()
        {
            // On first launch the ads counter starts at the config's block count.
            PlayerProfile.PlayerAdsData.GamesInRowWithBonusAdWatched = MApi.Utils.GetConfig<AdsShowingConfig>().BonusAdsBlockCount;
        }

        private void ConfigureAudio()
        {
            HAudio.Music.SetMute(!PlayerProfile.SettingsData.MusicOn);
            HAudio.Sound.SetMute(!PlayerProfile.SettingsData.SoundOn);
        }

        private void Update()
        {
            Energy.Update();
        }
        
        
        private void SaveData()
        {
            // MApi's own data is saved first, then the profile under PLAYER_PROFILE_DATA.
            MApi.Save();
            MApi.Utils.SaveData(PlayerProfile, PLAYER_PROFILE_DATA);
        }

        private void OnApplicationFocus(bool hasFocus)
        {
            // Only losing focus is reported; regaining it does nothing.
            if (!hasFocus)
            {
                if (ScenesLoader.IsGameplayScene)
                {
                    Analytics.FocusLostGameplay();
                }
                else
                {
                    Analytics.FocusLostMenu();
                }
            }
        }

        protected override void OnHApplicationQuit()
        {
            base.OnHApplicationQuit();
            SaveData();
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            // True means the app is being paused; resuming saves nothing.
            if (pauseStatus)
            {
                SaveData();
            }
        }
    }
}
