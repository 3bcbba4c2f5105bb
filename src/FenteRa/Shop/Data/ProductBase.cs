/*
 * Abstract shop product with display title, description and sprite; subclasses supply the price
 * text, the purchase and the Execute effect.
 */
using SELNOMEX.Utils.Configs.API;
using UnityEngine;

namespace FenteRa.Shop.Data
{
    public abstract class ProductBase
    {
        public string title;
        public string description;
        public Sprite graphics;

        public abstract string Price { get; }
        
        public abstract void Execute();

        public abstract void Buy();
    }
}
