/*
 * Payloads the leveling model fires through Zenject's SignalBus: the new experience total, the
 * reward just claimed, and the level reached.
 */
using FenteRa.Leveling.Api;

namespace FenteRa.Leveling.Implementation.Signals
{
    public struct OnExperienceChangedSignal
    {
        public readonly float experience;

        public OnExperienceChangedSignal(float experience)
        {
            this.experience = experience;
        }
    }

    public struct OnLevelingRewardClaimedSignal
    {
        public readonly LevelingRewardData levelingReward;

        public OnLevelingRewardClaimedSignal(LevelingRewardData levelingReward)
        {
            this.levelingReward = levelingReward;
        }
    }

    public struct OnLevelUpSignal
    {
        /// <summary>
        /// Unlike the other two payloads, level is a mutable field; ResetLevel sends 0 here.
        /// </summary>
        public int level;

        public OnLevelUpSignal(int level)
        {
            this.level = level;
        }
    }
}
