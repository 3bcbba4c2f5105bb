/*
 * Base class for shop slot widgets. It wires its button's click to the virtual OnClick and
 * provides Setup and SetDescription to fill whichever text and image fields are assigned.
 * Subclasses override OnClick to start a purchase.
 */
using HUB.Scripts.Widgets.SpriteTexts;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Game.Shop.UI.Slots
{
    public abstract class UIBaseShopSlot : MonoBehaviour
    {
        [SerializeField] protected TextMeshProUGUI txtTitle;
        [SerializeField] protected CurrencyTextWithSprite txtPrice;
        [SerializeField] protected TextMeshProUGUI txtDescription;
        [SerializeField] protected Image bgSprite;

        [SerializeField] protected Button button;
   
        #region Unity events
   
        private void Awake()
        {
            // An unassigned button falls back to a Button component on the same object.
            if (button == null)
            {
                button = GetComponent<Button>();
            }

            button?.onClick?.AddListener(OnClick);
        }
   
        private void OnDestroy()
        {
            button?.onClick?.RemoveListener(OnClick);
        }
   
        #endregion
   
        #region API
   
        /// <summary>
        /// Each field is optional, and unassigned ones are skipped. Arguments that are left out
        /// write empty text and a null sprite.
        /// </summary>
        protected void Setup(string title = "", string price = "", Sprite graphic = null, string description = "")
        {
            if (txtTitle != null)
            {
                txtTitle.text = title;
            }

            if (txtPrice != null)
            {
                txtPrice.SetTextValue(price);
            }
            
            if (txtDescription != null)
            {
                txtDescription.text = description;
            }

            if (bgSprite != null)
            {
                bgSprite.sprite = graphic;
            }
        }
        
        /// <summary>
        /// Virtual so that a subclass can change how the description is written; ShopSlot calls it
        /// to show an exchange's received amount.
        /// </summary>
        public virtual void SetDescription(string description)
        {
            if (txtDescription != null)
            {
                txtDescription.text = description;
            }
        }

        #endregion

        /// <summary>
        /// Does nothing here; ShopSlot and UISpecialDealSlot call it through base before they buy.
        /// </summary>
        protected virtual void OnClick(){}
    }

}
