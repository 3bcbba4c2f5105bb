using System;
using FenteRa.Currencies;
using FenteRa.Currencies.Api;
using FenteRa.Currencies.Signals;
using FenteRa.Shop.API;
using Zenject;

namespace FenteRa.Api
{
    /// <summary>
    /// Currencies and store products behind MApi.Economy; OnCurrencyChanged passes on
    /// OnCurrencyChangedSignal with the currency id.
    /// </summary>
    public class MEconomy
    {
        private readonly ICurrencyModel currencyModel;
        private readonly IPurchaseModel purchaseModel;

        public event Action<string> OnCurrencyChanged;

        /// <summary>
        /// Zenject's Resolve throws if a model or the SignalBus is not bound. All three are looked
        /// up once, here.
        /// </summary>
        public MEconomy(DiContainer container)
        {
            currencyModel = container.Resolve<ICurrencyModel>();
            purchaseModel = container.Resolve<IPurchaseModel>();
            // Only the id is passed on, not the signal's amount; listeners read GetCurrency(id)
            // for the new balance.
            container.Resolve<SignalBus>().Subscribe<OnCurrencyChangedSignal>(s => OnCurrencyChanged?.Invoke(s.id));
        }

        public Currency GetCurrency(string id) => currencyModel.GetCurrency(id);
        public void AddCurrency(string id, int amount) => currencyModel.AddCurrency(id, amount);
        public bool TryRemoveCurrency(string id, int amount) => currencyModel.TryRemoveCurrency(id, amount);
        public bool HasEnough(Currency price) => currencyModel.IsEnough(price);

        public void BuyProduct(string productID) => purchaseModel.BuyProduct(productID);
        public bool IsProductAvailable(string productID) => purchaseModel.IsProductAvailable(productID);
        public int ProductBoughtCount(string productID) => purchaseModel.ProductBoughtCount(productID);
        public string GetLocalizedPrice(string productID, bool isoFormat) => purchaseModel.GetLocalizedPrice(productID, isoFormat);
    }
}
