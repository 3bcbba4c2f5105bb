namespace Game.SpawnManagement
{
    /// <summary>
    /// Style of a text info shown by EffectsController.TextInfos.
    /// </summary>
    public enum TextInfoType
    {
        Neutral,
        Possitive
    }
}
