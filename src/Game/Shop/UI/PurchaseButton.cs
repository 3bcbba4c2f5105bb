/*
 * Button that buys the product named in its config asset when clicked. It deactivates itself
 * whenever it is enabled while the economy reports that product as unavailable.
 */
using UnityEngine;
using UnityEngine.UI;
using FenteRa.Api;

namespace Game.Shop.UI
{
    public class PurchaseButton : MonoBehaviour
    {
        [SerializeField] private PurchaseButtonConfig config;
        [SerializeField] private Button button;

        public string ProductId => config.productId;

        private void Awake()
        {
            button.onClick.AddListener(TryPurchase);
        }

        private void OnDestroy()
        {
            button.onClick.RemoveListener(TryPurchase);
        }

        private void OnEnable()
        {
            // Runs on each enable, so availability is checked every time the button is shown. Once
            // deactivated, it stays off until something else activates it.
            gameObject.SetActive(MApi.Economy.IsProductAvailable(config.productId));
        }

        private void TryPurchase()
        {
            MApi.Economy.BuyProduct(config.productId);
        }
    }
}
