namespace FenteRa.Currencies.Api
{
    public interface ICurrencyModel
    {
        Currency GetCurrency(string id);
        void AddCurrency(string id, int amount);
        bool TryRemoveCurrency(string id, int amount);
        bool IsEnough(string id, int amount);
        bool IsEnough(Currency price);
        /// <summary>
        /// The changing calls don't persist anything themselves; Save does.
        /// </summary>
        void Save();
    }
}
