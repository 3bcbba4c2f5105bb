namespace Game.Boosts
{
    /// <summary>
    /// Each name must equal the UpgradeID of its BoostUpgradeConfig.
    /// </summary>
    public enum BoostType
    {
        Nitro,
        Portal,
        Damage,
        Score,
        Health,
        Magnet,
        Companion
    }
}
