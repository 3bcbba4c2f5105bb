using System;

namespace FenteRa.Leveling.Api
{
    public interface ILevelingModel
    {
        event Action<int> OnLevelUp;
        event Action<float> OnExperienceChanged;
        int GetCurrentLevel();
        int GetMaxLevel();
        bool IsMaxLevel();
        float GetCurrentExperience();
        float GetExperienceThresholdForNextLevel();
        float GetExperienceToReachNextLevel();
        /// <summary>
        /// Maps an experience total to its level; "expirence" is spelled this way in both places.
        /// </summary>
        int GetLevelForExpirence(float expirence);
        float GetPlayerLevelingProgress();
        /// <summary>
        /// This overload works on a given experience value instead of the current one.
        /// </summary>
        float GetPlayerLevelingProgress(float experience);
        bool TryGetLevelingRewardData(int level, out LevelingRewardData rewardData);
        void AddExperience(float experience);
        void Save();
    }
}
