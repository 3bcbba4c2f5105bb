namespace FenteRa.Shop.API
{
    public interface IPurchaseModel
    {
        void BuyProduct(string productID);
        bool IsProductAvailable(string productID);
        bool IsInitialized();
        int ProductBoughtCount(string productID);
        string GetLocalizedPrice(string productID, bool isoFormat);
        void Save();
    }
}
