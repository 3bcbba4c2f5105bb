namespace Core.Sound
{
    /// <summary>
    /// Sounds that configs and gameplay ask the SoundController for; None plays nothing.
    /// </summary>
    public enum SoundType
    {
        None,
        Shoot,
        Highscore,
        Swipe
    }
}
