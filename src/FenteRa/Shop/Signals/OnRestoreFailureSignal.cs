namespace FenteRa.Shop.Signals
{
    /// <summary>
    /// Carries no data; its arrival alone means a restore failed.
    /// </summary>
    public struct OnRestoreFailureSignal
    {
    }
}
