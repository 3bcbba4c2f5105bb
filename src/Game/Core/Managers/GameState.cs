namespace Game.Core.Managers
{
    /// <summary>
    /// Phases of a run. Intro comes first, so a scene that has not started yet is not moving.
    /// </summary>
    public enum GameState
    {
        Intro,
        Playing,
        Portal,
        WorldEnding,
        Continue,
        Finished,
        Counting
    }
}
