/*
 * Products config asset typed for currency packs; it adds nothing to ProductsConfig.
 */
using Game.Shop.Products.InAppProducts;
using FenteRa.Shop.Data;
using UnityEngine;

namespace Game.Shop.Config
{
    [CreateAssetMenu(fileName = "CurrencyPackConfig", menuName = "Shop/Currency Pack Config")]
    public class CurrencyPackConfig : ProductsConfig<CurrencyPack>
    {
    }
}
