/*
 * A catalogue product: its store id and its price in cents.
 */
namespace SELNOMEX.Purchases.API.Data
{
    public interface IProductInfo
    {
        string ProductId { get; }
        int PriceInCents { get; }
    }
}
