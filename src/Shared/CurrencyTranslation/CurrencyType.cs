namespace Shared.CurrencyTranslation
{
    /// <summary>
    /// Serialized by value in assets, so the numbers must stay as they are.
    /// </summary>
    public enum CurrencyType
    {
        SoftCurrency = 0,
        HardCurrency = 1,
        Energy = 2
    }
}
