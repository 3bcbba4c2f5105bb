using System;

namespace FenteRa.Currencies
{
    /// <summary>
    /// A currency the game knows, with the amount a new player starts with.
    /// </summary>
    [Serializable]
    public class CurrencyTemplate : Currency
    {
    }
}
