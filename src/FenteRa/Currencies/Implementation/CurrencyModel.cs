namespace FenteRa.Currencies.Implementation
{
    using Api;
    using Signals;
    using Zenject;

    /// <summary>
    /// Adds and spends currency amounts; every change fires OnCurrencyChangedSignal.
    /// </summary>
    public class CurrencyModel : ICurrencyModel
    {
        private readonly SignalBus signalBus;
        private readonly CurrencyData currencyData;

        public CurrencyModel(SignalBus signalBus, CurrencyData currencyData)
        {
            this.signalBus = signalBus;
            this.currencyData = currencyData;
        }

        public Currency GetCurrency(string id)
        {
            return currencyData.Get(id);
        }

        public void AddCurrency(string id, int amount)
        {
            var currency = currencyData.Get(id);
            // There is no lower bound here: a negative amount larger than the balance leaves it
            // below zero. TryRemoveCurrency is the guarded path.
            currency.amount += amount;
            // Fires after the change and carries the new total, not the delta.
            signalBus.Fire(new OnCurrencyChangedSignal(id, currency.amount));
        }

        /// <summary>
        /// Spends nothing and returns false when the amount held is too small.
        /// </summary>
        public bool TryRemoveCurrency(string id, int amount)
        {
            if (!IsEnough(id, amount))
                return false;

            // Spending reuses AddCurrency, so it fires the same signal as a gain.
            AddCurrency(id, -amount);
            return true;
        }

        public bool IsEnough(string id, int amount)
        {
            // For an unknown id the lifted comparison with null is false, so an unknown currency
            // is never enough.
            return currencyData.Get(id)?.amount >= amount;
        }

        public bool IsEnough(Currency price)
        {
            return IsEnough(price.id, price.amount);
        }

        public void Save()
        {
            currencyData.Save();
        }
    }
}
