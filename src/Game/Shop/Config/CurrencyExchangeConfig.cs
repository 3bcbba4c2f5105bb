/*
 * A Unity asset, made from the Shop/CurrencyExchangeConfig menu, that holds the currency exchange
 * products as a list.
 */
using System.Collections.Generic;
using Game.Shop.Products.CurrencyProducts;
using SELNOMEX.Utils.Configs.API;
using UnityEngine;

namespace Game.Shop.Config
{
    [CreateAssetMenu(fileName = "CurrencyExchangeConfig", menuName = "Shop/CurrencyExchangeConfig")]
    public class CurrencyExchangeConfig : AbstractConfig
    {
        /// <summary>
        /// Starts as an empty list, so a new asset never holds null here.
        /// </summary>
        public List<CurrencyExchange> products = new List<CurrencyExchange>();
    }
}
