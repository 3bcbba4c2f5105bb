namespace FenteRa.Shop.API
{
    public interface IPurchaseModel
    {
        void BuyProduct(string productID);
        bool IsProductAvailable(string productID);
        int ProductBoughtCount(string productID);
        /// <summary>
        /// isoFormat picks the ISO currency-code form over the store's localized string.
        /// </summary>
        string GetLocalizedPrice(string productID, bool isoFormat);
        void Save();
    }
}
