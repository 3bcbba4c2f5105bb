// Stands in for Unity IAP's store product with its localized price (US dollars here).
using System.Globalization;

namespace UnityEngine.Purchasing
{
    public partial class Product
    {
        public readonly string id;
        public readonly decimal localizedPrice;
        public readonly string isoCurrencyCode = "USD";
        public readonly bool availableToPurchase = true;

        public string localizedPriceString => "$" + localizedPrice.ToString("0.00", CultureInfo.InvariantCulture);

        public Product(string id, decimal localizedPrice)
        {
            this.id = id;
            this.localizedPrice = localizedPrice;
        }
    }
}
