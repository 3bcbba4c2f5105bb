/*
 * Asset holding the energy products that are bought with currency, looked up by the action each
 * one performs.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Shop.Products.CurrencyProducts;
using Game.Shop.Products.CurrencyProducts.Energy;
using SELNOMEX.Utils.Configs.API;
using UnityEngine;

namespace Game.Shop.Config
{
    [CreateAssetMenu(fileName = "EnergyPurchasesConfig", menuName = "Shop/EnergyPurchasesConfig")]
    public class EnergyCurrencyPurchasesConfig : AbstractConfig
    {
        public List<EnergyCurrencyProduct> products = new List<EnergyCurrencyProduct>();

        public EnergyCurrencyProduct GetEnergyProductByItsType(ExecuteType executeType)
        {
            // Returns the first product with a matching execute type, or null if none matches. Any
            // later duplicates are never returned.
            return products.FirstOrDefault(p => p.executeType.Equals(executeType));
        }
    }
}
