/*
 * Products config for special deals that picks the deal whose level range contains the player's
 * current level.
 */
using System.Linq;
using Game.Shop.Products.InAppProducts;
using FenteRa.Api;
using FenteRa.Shop.Data;
using UnityEngine;

namespace Game.Shop.Config
{
    [CreateAssetMenu(fileName = "SpecialDealConfig", menuName = "Shop/Special Deal Config")]
    public class SpecialDealConfig : ProductsConfig<SpecialDeal>
    {
        public SpecialDeal GetCurrent()
        {
            var playerLevel = MApi.Leveling.GetCurrentLevel();
   
            // The first match wins when ranges overlap, and null is returned when no range
            // contains the level.
            return Products.FirstOrDefault(x => x.levelRange.IsInRange(playerLevel));
        }
    }

}
