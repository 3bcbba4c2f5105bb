using System;
using UnityEngine;
using FenteRa.Api;

namespace FenteRa.Shop.Data
{
    [Serializable]
    public abstract class InAppProduct : ProductBase
    {
        /// <summary>
        /// Store product id; it links to config, saved counts and SELNOMEX calls.
        /// </summary>
        public string id;
        
        /// <summary>
        /// The true argument asks for the ISO price format.
        /// </summary>
        public override string Price => MApi.Economy.GetLocalizedPrice(id, true);
        
        public int BoughtCount => MApi.Economy.ProductBoughtCount(id);
        
        public override void Buy()
        {
            MApi.Economy.BuyProduct(id);
        }
    }
}
