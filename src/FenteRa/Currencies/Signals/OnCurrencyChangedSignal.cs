namespace FenteRa.Currencies.Signals
{
    /// <summary>
    /// Carries the currency id and its amount after the change.
    /// </summary>
    public struct OnCurrencyChangedSignal
    {
        public readonly string id;
        public readonly int amount;

        public OnCurrencyChangedSignal(string id, int amount)
        {
            this.id = id;
            this.amount = amount;
        }
    }
}
