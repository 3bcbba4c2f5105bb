using System.Collections.Generic;
using SELNOMEX.Purchases.Implementation.Data;
using SELNOMEX.Utils.Configs.API;
using UnityEngine;

namespace SELNOMEX.Purchases.Implementation
{
    /// <summary>
    /// The in-app products the store is asked for, with their prices.
    /// </summary>
    [CreateAssetMenu(
        menuName = "SELNOMEX/Purchases/" + nameof(PurchasesConfig),
        fileName = nameof(PurchasesConfig) + ".asset")]
    public class PurchasesConfig : AbstractConfig
    {
        [SerializeField] private List<ProductShopInfo> products = new List<ProductShopInfo>();

        public List<ProductShopInfo> Products => products;
    }
}
