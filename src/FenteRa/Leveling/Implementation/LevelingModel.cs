/*
 * Holds the player's saved level and experience, derives the level from experience through the
 * config's thresholds, and reports changes through SignalBus signals and C# events. The
 * constructor loads the record, creating and saving a fresh one if none exists, then levels it up
 * to match its loaded experience. Experience changes go through SetExperience, which clamps the
 * value, levels up one step at a time while claiming each level's reward, and then reports the new
 * total. Changes are written back only when Save is called.
 */
using FenteRa.Configs.Api;
using FenteRa.Data.Api;
using FenteRa.Leveling.Api;
using FenteRa.Leveling.Implementation.Configs;
using FenteRa.Leveling.Implementation.Signals;
using System;
using JetBrains.Annotations;
using UnityEngine;
using Zenject;

namespace FenteRa.Leveling.Implementation
{
    [UsedImplicitly]
    public class LevelingModel : ILevelingModel
    {
        /// <summary>
        /// The same key is used for both loading and saving.
        /// </summary>
        private const string LEVEL_DATA_PATH = "LevelData";

        private readonly IDataService dataService;

        [Inject]
        private SignalBus signalBus;

        private readonly LevelingData levelData;
        private readonly PlayerLevelingConfig config;
        private readonly IConfigService configService;

        public event Action<int> OnLevelUp;
        public event Action<float> OnExperienceChanged;
        
        /// <summary>
        /// A saved level above the configured maximum, e.g. after the level table was shortened,
        /// also counts as max.
        /// </summary>
        public bool IsMaxLevel() => levelData.level >= config.GetMaxLevel();

        public LevelingModel(IDataService dataService, IConfigService configService)
        {
            this.dataService = dataService;
            this.configService = configService;
            levelData = dataService.GetData<LevelingData>(LEVEL_DATA_PATH);
            if (levelData == null)
            {
                levelData = new LevelingData();
                Save();
            }
            Debug.LogFormat("leveling data level: {0} exp {1}", levelData.level, levelData.experience);
            // config must be set before UpdateLevelBasedOnExperience, which reads the thresholds
            // from it.
            config = configService.Get<PlayerLevelingConfig>();
            // Level-ups made here still claim their rewards, but fire no signals, because Zenject
            // injects the signalBus field only after the constructor has run.
            UpdateLevelBasedOnExperience();
        }

        public float GetCurrentExperience()
        {
            return levelData.experience;
        }

        public float GetExperienceThresholdForCurrentLevel()
        {
            // Clamped at 0, so a negative configured threshold reads as 0.
            return Mathf.Max(0f,config.GetExperienceForLevel(levelData.level));
        }

        public float GetExperienceThresholdForNextLevel()
        {
            // At max level this asks for a level past the table, and interpolation returns the
            // last listed level's experience.
            return Mathf.Max(0f,config.GetExperienceForLevel(levelData.level + 1));
        }

        /// <summary>
        /// Returns the highest level whose threshold is at most the experience. With thresholds 0,
        /// 100, 250: 120 gives 1, and -5 gives -1. Experience at or above every threshold gives
        /// the max level.
        /// </summary>
        public int GetLevelForExpirence(float expirence)
        {
            for (int i = 0; i < config.GetMaxLevel()+1; i++)
            {
                if (expirence < config.GetExperienceForLevel(i)) {
                    return i - 1;
                }
            }
            return config.GetMaxLevel();
        }

        /// <summary>
        /// Share of the way from the current level's threshold to the next one, 1 at max level.
        /// </summary>
        public float GetPlayerLevelingProgress() => GetPlayerLevelingProgress(levelData.experience);

        public float GetPlayerLevelingProgress(float experience)
        {
            if (IsMaxLevel())
                return 1f;
            var current = GetExperienceThresholdForCurrentLevel();
            // The passed experience is measured against the current level's span: with thresholds
            // 100 and 250, 175 gives 0.5, and values outside the span clamp to 0 or 1.
            return Mathf.Clamp01((experience - current) / (GetExperienceThresholdForNextLevel() - current));
        }

        public bool TryGetLevelingRewardData(int level, out LevelingRewardData rewardData) => config.TryGetRewardForLevelUp(level, out rewardData);

        public float GetExperienceToReachNextLevel()
        {
            return GetExperienceThresholdForNextLevel() - GetCurrentExperience();
        }

        public int GetCurrentLevel()
        {
            return levelData.level;
        }

        public int GetMaxLevel()
        {
            return config.GetMaxLevel();
        }
        
        public LevelingRewardData[] GetLevelingRewardsInRange(int min,int max)
        {
            return config.GetLevelingRewards(min,max);
        }

        public void ResetLevel()
        {
            levelData.experience = 0f;
            // This resets only the in-memory record and fires OnLevelUpSignal with level 0; no C#
            // event or experience signal is raised.
            levelData.level = 0;
            signalBus?.Fire(new OnLevelUpSignal(levelData.level));
        }

        public void AddLevel()
        {
            // Experience is set exactly to the next threshold, so it replaces the current progress
            // instead of adding to it.
            SetExperience(GetExperienceThresholdForNextLevel());
        }


        public void AddExperience(float experience)
        {
            SetExperience(levelData.experience + experience);
        }

        private void TryAddLevel()
        {
            if(levelData.level < config.GetMaxLevel())
            {
                // Each step fires its signal and event and claims that level's reward before the
                // next step, so a large gain claims every intermediate reward in order.
                levelData.level++;
                signalBus?.Fire(new OnLevelUpSignal(levelData.level));
                OnLevelUp?.Invoke(levelData.level);
                TryClaimReward(levelData.level);
            }
        }

        private void TryClaimReward(int level)
        {
            if (config.TryGetRewardForLevelUp(level, out LevelingRewardData reward))
            {
                reward.Claim();
                
                signalBus?.Fire(new OnLevelingRewardClaimedSignal(reward));
            }
        }

        private void SetExperience(float experience)
        {
            // Clamped to the range from 0 to the largest threshold, so any excess is dropped: with
            // a maximum of 1000, adding 300 at 900 stores 1000.
            levelData.experience = Mathf.Clamp(experience,0f,config.GetMaxExperience());
            UpdateLevelBasedOnExperience();
            
            signalBus?.Fire(new OnExperienceChangedSignal(levelData.experience));
            OnExperienceChanged?.Invoke(levelData.experience);
        }

        private void UpdateLevelBasedOnExperience()
        {
            // A gain that spans several thresholds levels up repeatedly; the max-level check ends
            // the loop even though experience still meets the last threshold.
            while (levelData.experience >= GetExperienceThresholdForNextLevel() && levelData.level < GetMaxLevel())
            {
                TryAddLevel();
            }
        }

        public void Save()
        {
            dataService.SaveData(levelData, LEVEL_DATA_PATH);
        }
    }
}
