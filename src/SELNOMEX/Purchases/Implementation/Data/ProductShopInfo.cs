/*
 * Serializable product data that Unity fills from serialized fields and exposes read-only through
 * IProductInfo. The price is whole cents, so 199 means 1.99 in the main currency unit.
 */
using UnityEngine;

namespace SELNOMEX.Purchases.Implementation.Data
{
    [System.Serializable]
    public class ProductShopInfo : SELNOMEX.Purchases.API.Data.IProductInfo
    {
        [SerializeField] private string productId;
        [SerializeField] private int priceInCents;

        public string ProductId => productId;
        public int PriceInCents => priceInCents;
    }
}
