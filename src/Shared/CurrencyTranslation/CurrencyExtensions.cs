using Core.Application;
using FenteRa.Currencies;

namespace Shared.CurrencyTranslation
{
    public static class CurrencyExtensions
    {
        /// <summary>
        /// False for a null price, which forced upgrades and resets report.
        /// </summary>
        public static bool IsSoftCurrency(this Currency currency) =>
            currency != null && App.Economy.GetCurrencyTypeById(currency.id) == CurrencyType.SoftCurrency;

        public static bool IsHardCurrency(this Currency currency) =>
            currency != null && App.Economy.GetCurrencyTypeById(currency.id) == CurrencyType.HardCurrency;

        public static bool HasEnough(this Currency currency) => App.Economy.HasEnough(currency);
    }
}
