/*
 * Asset naming the product id that a purchase button buys.
 */
using UnityEngine;

namespace Game.Shop.UI
{
    [CreateAssetMenu(fileName = "PurchaseButtonConfig", menuName = "Hub/Config/PurchaseButtonConfig")]
    public class PurchaseButtonConfig : ScriptableObject
    {
        public string productId;
    }
}
