/*
 * Whether a store product can be bought repeatedly or only once.
 */
namespace SELNOMEX.Purchases.API.Data
{
    public enum IAPProductType
    {
        Consumable,
        NonConsumable
    }
}
