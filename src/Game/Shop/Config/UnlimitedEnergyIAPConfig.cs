/*
 * Products config asset typed for unlimited energy purchases; it adds nothing to ProductsConfig.
 */
using Game.Shop.Products.InAppProducts;
using FenteRa.Shop.Data;
using UnityEngine;

namespace Game.Shop.Config
{
    [CreateAssetMenu(fileName = "UnlimitedEnergyIAPConfig", menuName = "Shop/UnlimitedEnergyIAPConfig")]
    public class UnlimitedEnergyIAPConfig : ProductsConfig<UnlimitedEnergy>
    {
    }

}
