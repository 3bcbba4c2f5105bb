/*
 * Options panel with a button that opens a store page and, on iPhone, a button that restores
 * purchases. Awake sets the restore button's visibility and adds both click handlers, and
 * OnDestroy removes them. Each click sends an analytics event before acting.
 */
using Core;
using SELNOMEX.Purchases.API;
using Shared.WindowSystem;
using UnityEngine;
using UnityEngine.UI;

namespace HUB.Scripts.Panels
{
    public class OptionsPanel : PanelBase
    {
        private const string MORE_GAMES_LINK = "https://play.google.com/store/apps/dev?id=0000000000000000000";
        
        [SerializeField] private Button moreGamesButton;
        [SerializeField] private Button RestoreIOSButton;

        protected override void Awake()
        {
            base.Awake();
            
            // Restore appears only on the iPhone player and only when purchases have been
            // initialised; it is hidden everywhere else.
            bool shouldShowIosButton = Application.platform == RuntimePlatform.IPhonePlayer && HPurchases.IsInitialized;

            // In debug builds on iPhone, purchases that are not ready are logged as an error,
            // which shows why the restore button is missing.
            if (Application.platform == RuntimePlatform.IPhonePlayer && !HPurchases.IsInitialized && Debug.isDebugBuild)
            {
                Debug.LogError("[Options panel] Purchases are not initialised. Check configuration");
            }
            
            RestoreIOSButton.gameObject.SetActive(shouldShowIosButton);

            RestoreIOSButton.onClick.AddListener(OnRestoreIOSButtonClickedHandler);
            moreGamesButton.onClick.AddListener(OnMoreGamesClickedHandler);
        }

        private void OnDestroy()
        {
            RestoreIOSButton.onClick.RemoveListener(OnRestoreIOSButtonClickedHandler);
            moreGamesButton.onClick.RemoveListener(OnMoreGamesClickedHandler);
        }

        private void OnMoreGamesClickedHandler()
        {
            Analytics.MoreGamesClick();
            // Opens the constant's address through the platform's URL handler.
            Application.OpenURL(MORE_GAMES_LINK);
        }

        private void OnRestoreIOSButtonClickedHandler()
        {
            Analytics.IosRestoreClick();
            HPurchases.RestorePurchases();
        }
    }
}
