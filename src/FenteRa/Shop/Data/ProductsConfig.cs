/*
 * Abstract config type that adds no members to AbstractConfig.
 */
using SELNOMEX.Utils.Configs.API;
using UnityEngine;

namespace FenteRa.Shop.Data
{
    public abstract class ProductsConfig : AbstractConfig
    {
        
    }
}
