/*
 * In-app product that switches the player's energy to unlimited when executed.
 */
using Core.Application;
using FenteRa.Api;
using FenteRa.Shop.Data;
using UnityEngine;

namespace Game.Shop.Products.InAppProducts
{
    [System.Serializable]
    public class UnlimitedEnergy : InAppProduct
    {
        public override void Execute()
        {
            App.Energy.SetUnlimited();
        }
    }
}
