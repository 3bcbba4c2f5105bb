using Game.Companions.Config;

namespace Game.Lootboxes.Rewards
{
    /// <summary>
    /// A card of one companion.
    /// </summary>
    public class CompanionReward : Reward
    {
        public CompanionItemConfig Config { get; }

        public CompanionReward(CompanionItemConfig config)
        {
            Config = config;
        }
    }
}
