/*
 * Maps the package's product type to Unity Purchasing's ProductType. Only Consumable and
 * NonConsumable are mapped; any other value throws ArgumentOutOfRangeException.
 */
using System;
using UnityEngine.Purchasing;

namespace SELNOMEX.Purchases.API.Data
{
    static class ProductTypeExtensions 
    {
        public static ProductType GetPurchasingType(this IAPProductType type)
        {
            switch (type)
            {
                case IAPProductType.Consumable:
                    return ProductType.Consumable;
                case IAPProductType.NonConsumable:
                    return ProductType.NonConsumable;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
    }
}
