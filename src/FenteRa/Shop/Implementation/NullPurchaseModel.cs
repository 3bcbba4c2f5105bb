/*
 * Purchase model that does nothing. Buying and saving are no-ops, every product reports available,
 * initialization reports done, every bought count is zero and every price is "1".
 */
using FenteRa.Shop.API;

namespace FenteRa.Shop.Implementation
{
    public class NullPurchaseModel : IPurchaseModel
    {
        public void BuyProduct(string productID)
        {
        }

        public bool IsProductAvailable(string productID)
        {
            return true;
        }

        public bool IsInitialized()
        {
            return true;
        }

        public int ProductBoughtCount(string productID)
        {
            return 0;
        }

        public string GetLocalizedPrice(string productID, bool isoFormat)
        {
            return "1";
        }

        public void Save()
        {
        }
    }
}
