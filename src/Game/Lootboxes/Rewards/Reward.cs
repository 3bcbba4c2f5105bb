namespace Game.Lootboxes.Rewards
{
    /// <summary>
    /// What opening a lootbox gave.
    /// </summary>
    public abstract class Reward
    {
    }
}
