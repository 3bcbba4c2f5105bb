/*
 * Slot that shows the special deal for the player's current level. It rebuilds itself on every
 * enable and after a successful purchase of that deal. Once the deal has been bought, the button
 * is disabled and the deal-ended object is shown. It listens for purchase-success signals through
 * the injected signal bus only while enabled.
 */
using Game.Shop.Config;
using Game.Shop.Products.InAppProducts;
using FenteRa.Api;
using FenteRa.Shop.Signals;
using UnityEngine;
using Zenject;

namespace Game.Shop.UI.Slots
{
    public class UISpecialDealSlot : UIBaseShopSlot
    {
        [SerializeField] private SpecialDealConfig config;

        [SerializeField] private GameObject dealEndedObj;
        
        [Inject] private SignalBus signalBus;

        SpecialDeal specialDeal;
   
        #region Unity events
   
        private void OnEnable()
        {
            signalBus.Subscribe<OnPurchaseSuccessSignal>(OnPurchaseSuccess);
            Setup();
        }

        private void OnDisable()
        {
            signalBus.Unsubscribe<OnPurchaseSuccessSignal>(OnPurchaseSuccess);
        }

        #endregion
   
        private void Setup()
        {
            // The deal is looked up again on every Setup, so a level change can pick up a
            // different deal.
            specialDeal = config.GetCurrent();
            
            bool isBought = specialDeal.BoughtCount > 0;
            
            // Disabling the Button component rather than the object keeps the slot visible while
            // it stops handling clicks.
            button.enabled = !isBought;

            dealEndedObj.SetActive(isBought);

            Setup(specialDeal.title, specialDeal.Price, specialDeal.graphics);
        }

        private void OnPurchaseSuccess(OnPurchaseSuccessSignal signal)
        {
            // Signals for any other product are ignored.
            if (signal.productInfo.ProductId != specialDeal.id)
            {
                return;
            }
            
            Setup();
        }
        
        protected override void OnClick()
        {
            base.OnClick();
            
            MApi.Economy.BuyProduct(specialDeal.id);
        }
    }
}
