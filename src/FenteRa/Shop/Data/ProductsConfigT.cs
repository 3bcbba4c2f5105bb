using System.Collections.Generic;
using System.Linq;
using FenteRa.Shop.API;
using UnityEngine;

namespace FenteRa.Shop.Data
{
    /// <summary>
    /// Product list asset; its products are merged into the store's product list at install.
    /// </summary>
    public abstract class ProductsConfig<T> : ProductsConfig, IProductConfig where T : InAppProduct
    {
        [SerializeField] private List<T> products = new List<T>();

        public List<T> Products => products;

        public IEnumerable<InAppProduct> GetAllProducts() => products.Cast<InAppProduct>();
    }
}
