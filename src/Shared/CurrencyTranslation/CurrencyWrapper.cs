using System;
using FenteRa.Api;
using FenteRa.Currencies;

namespace Shared.CurrencyTranslation
{
    /// <summary>
    /// The game's view of the meta currencies by CurrencyType; OnCurrencyChanged is raised for
    /// every change the currency model reports, whoever made it.
    /// </summary>
    public class CurrencyWrapper
    {
        private readonly CurrencyTranslationConfig config;

        public event Action<CurrencyType> OnCurrencyChanged;

        public CurrencyWrapper()
        {
            config = MApi.Utils.GetConfig<CurrencyTranslationConfig>();
            MApi.Economy.OnCurrencyChanged += id => OnCurrencyChanged?.Invoke(GetCurrencyTypeById(id));
        }

        public Currency GetCurrency(CurrencyType type) => MApi.Economy.GetCurrency(config.GetId(type));

        public void AddCurrency(CurrencyType type, int amount) => MApi.Economy.AddCurrency(config.GetId(type), amount);

        public bool TryRemoveCurrency(CurrencyType type, int amount) => MApi.Economy.TryRemoveCurrency(config.GetId(type), amount);

        public bool HasEnough(Currency price) => MApi.Economy.HasEnough(price);

        public CurrencyType GetCurrencyTypeById(string id) => config.GetCurrencyType(id);
    }
}
