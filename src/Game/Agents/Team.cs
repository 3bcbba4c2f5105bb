namespace Game.Agents
{
    /// <summary>
    /// Enemy comes first, so guns and objects that are never given a team count as enemies.
    /// </summary>
    public enum Team
    {
        Enemy,
        Friend
    }
}
