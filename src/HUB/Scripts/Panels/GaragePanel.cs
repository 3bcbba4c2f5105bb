/*
 * Shows the garage as a set of scroll-snap pages, one per tier, and keeps the upgrade widgets and
 * the tier title in step with the page on screen. On enable it starts on the page of the app's
 * current tier. Each page change replaces the shared tierUpgrade field and rebuilds the widgets
 * from it. An unlocked tier shows its upgrades and is saved as the profile's selected tier. A
 * locked tier shows the buy view, which calls back here after a purchase so the panel can redraw.
 */
using Core;
using Core.Application;
using Core.Sound;
using Game.Items.Api;
using Game.Items.Upgrades;
using HUB.Scripts.Garage;
using HUB.Scripts.Panels.MainMenu;
using HUB.Scripts.Widgets.Upgrades;
using Shared.WindowSystem;
using Shared.WindowSystem.Popups;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI.Extensions;

namespace HUB.Scripts.Panels
{
    public class GaragePanel : PanelBase, IScrollSnapElement
    {
        [SerializeField] private HorizontalScrollSnap scrollSnap;
        [SerializeField] private GarageObjects garageObjects;
        [SerializeField] private GarageUpgradesView upgradesView;
        [SerializeField] private LockedTierView lockedTierView;
        [SerializeField] private TextMeshProUGUI textTierName;

        /// <summary>
        /// Puts the tier name first and the subname on the next line at 65% size; "Alpha" and
        /// "Beta" give "Alpha \n&lt;size=65%&gt;Beta&lt;/size&gt;".
        /// </summary>
        private readonly string tierNameFormat = "{0} \n<size=65%>{1}</size>";
        
        /// <summary>
        /// Tier shown now, which the refresh and analytics methods read; it is set on enable and on
        /// each page change.
        /// </summary>
        private TierUpgradeConfig tierUpgrade;

        private void OnEnable()
        {
            tierUpgrade = App.TierUpgrade;
            // The scroll snap is given the tier's page index before it shows, so the panel opens
            // on that tier rather than on the first page.
            int tierToBeShown = garageObjects.IndexOf(tierUpgrade.UpgradeID);
            scrollSnap.StartingScreen = tierToBeShown;
            RefreshUpgradeWidgets();
        }

        public void OnScrollSnapElementSelected()
        {
            Analytics.GunsShow();
            LogGunOpenedEvent();
        }

        protected override void OnDeactivate()
        {
            base.OnDeactivate();

            // Reapplies the page left on screen, so an unlocked tier there is saved as selected;
            // this also plays the swipe sound and logs analytics.
            OnPageChanged(scrollSnap.CurrentPage);
        }

        private void RefreshUpgradeWidgets()
        {
            if (tierUpgrade.IsUnlocked)
            {
                lockedTierView.gameObject.SetActive(false);
                upgradesView.gameObject.SetActive(true);
                upgradesView.Set(tierUpgrade.CurrentLevelItem);

                // Only an unlocked tier gets here, so the profile never stores a locked tier as
                // selected.
                App.PlayerProfile.SelectedTierID = tierUpgrade.UpgradeID;
            }
            else
            {
                upgradesView.gameObject.SetActive(false);
                lockedTierView.gameObject.SetActive(true);
                // Passing this method as the bought callback makes a purchase rerun the refresh,
                // which then takes the unlocked branch.
                lockedTierView.Set(tierUpgrade, RefreshUpgradeWidgets);
            }

            textTierName.text = string.Format(tierNameFormat, tierUpgrade.tierName, tierUpgrade.tierSubname); 
        }

        public void OnPageChanged(int index)
        {
            tierUpgrade = garageObjects.GetAtIndex(index);
            App.Sound.PlaySound(SoundType.Swipe);

            LogGunOpenedEvent();
            
            if (tierUpgrade.IsUnlocked)
            {
                // Only unlocked tiers count as selected; locked ones still get the opened event
                // above.
                Analytics.GunSelected(tierUpgrade);
            }

            RefreshUpgradeWidgets();
        }

        private void LogGunOpenedEvent()
        {
            int tierIndex = App.Tiers.GetTierIndex(tierUpgrade);
            Analytics.GunOpened(tierIndex);
        }
    }
}
