/*
 * Hands the armor, damage and side damage items of one tier level to three upgrade widgets, one
 * item per widget.
 */
using Game.Items.Api;
using HUB.Scripts.Widgets.Upgrades;
using UnityEngine;

namespace HUB.Scripts.Panels
{
    public class GarageUpgradesView : MonoBehaviour
    {
        [Header("Upgrade Widgets")]
        [SerializeField] private UpgradeWidget healthUpgradeWidget;
        [SerializeField] private UpgradeWidget gunUpgradeWidget;
        [SerializeField] private UpgradeWidget sidegunUpgradeWidget;
        
        /// <summary>
        /// Takes no state of its own, so calling it again only resets the widgets to the new item's
        /// templates.
        /// </summary>
        public void Set(TierItem tierItem)
        {
            healthUpgradeWidget.SetUpgradeTemplate(tierItem.armorItem);
            gunUpgradeWidget.SetUpgradeTemplate(tierItem.damageItem);
            sidegunUpgradeWidget.SetUpgradeTemplate(tierItem.sideDamageItem);
        }
    }
}
