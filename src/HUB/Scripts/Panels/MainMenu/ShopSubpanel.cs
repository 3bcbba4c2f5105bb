using System.Linq;
using Core;
using FenteRa.Api;
using FenteRa.Shop.Data;
using Game.Shop.Config;
using Game.Shop.UI.Slots;
using UnityEngine;

namespace HUB.Scripts.Panels.MainMenu
{
    /// <summary>
    /// Shop page of the scroll snap; its slots, in order, offer the currency packs, unlimited energy
    /// and the currency exchanges.
    /// </summary>
    public class ShopSubpanel : MonoBehaviour, IScrollSnapElement
    {
        [SerializeField] private ShopSlot[] slots;

        private void OnEnable()
        {
            var offers = MApi.Utils.GetConfig<CurrencyPackConfig>().Products.Cast<ProductBase>()
                .Concat(MApi.Utils.GetConfig<UnlimitedEnergyIAPConfig>().Products)
                .Concat(MApi.Utils.GetConfig<CurrencyExchangeConfig>().products);
            foreach (var (slot, offer) in slots.Zip(offers))
            {
                slot.Set(offer);
            }
        }

        public void OnScrollSnapElementSelected()
        {
            Analytics.OnShopWindowShow();
        }
    }
}
