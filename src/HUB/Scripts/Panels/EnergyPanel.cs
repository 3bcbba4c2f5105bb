using FenteRa.Api;
using Game.Shop.Config;
using Game.Shop.Products.CurrencyProducts.Energy;
using Game.Shop.UI.Slots;
using Shared.WindowSystem;
using UnityEngine;

namespace HUB.Scripts.Panels
{
    /// <summary>
    /// The "Energy" panel, opened when there is no energy to play: refills the energy or raises its
    /// limit for currency.
    /// </summary>
    public class EnergyPanel : PanelBase
    {
        [SerializeField] private ShopSlot refillSlot;
        [SerializeField] private ShopSlot moreMaxSlot;

        private void OnEnable()
        {
            var config = MApi.Utils.GetConfig<EnergyCurrencyPurchasesConfig>();
            refillSlot.Set(config.GetEnergyProductByItsType(ExecuteType.FillEnergy));
            moreMaxSlot.Set(config.GetEnergyProductByItsType(ExecuteType.ExtendEnergyLimit));
        }
    }
}
