namespace HUB.Scripts.Widgets.Value.ScoreValue
{
    /// <summary>
    /// The score a widget shows; TotalScore is the sum of the others.
    /// </summary>
    public enum ScoreType
    {
        TotalScore,
        DistanceScore,
        EnemiesScore,
        BonusScore
    }
}
