/*
 * Main hub page of the scroll snap. It draws the current tier's icon and starts a game from the
 * play button. The icon is redrawn on enable and whenever the scroll selects this page. Playing
 * spends energy first and opens the energy panel instead when none can be spent.
 */
using Core;
using Core.Application;
using Core.SceneManagement;
using HUB.Scripts.UI;
using Shared.WindowSystem;
using UnityEngine;
using UnityEngine.UI;

namespace HUB.Scripts.Panels.MainMenu
{
    public class MainHubSubpanel : MonoBehaviour, IScrollSnapElement
    {
        [SerializeField] private UITierSlot tierSlot;
        [SerializeField] private Button playButton;
        [SerializeField] private PanelManager panelManager;

        public void OnSelectionChanged(int index)
        {
            // The page counts as selected when the index equals its position among its siblings,
            // so the scroll order must match the hierarchy order.
            if (index == transform.GetSiblingIndex())
            {
                Refresh();
            }
        }

        protected void Awake()
        {
            playButton.onClick.AddListener(HandlePlayButton);
        }

        protected void OnDestroy()
        {
            // Removes every listener on the button, including any added outside this class.
            playButton.onClick.RemoveAllListeners();
        }

        private void OnEnable()
        {
            Refresh();
        }

        private void Refresh()
        {
            TierIconPreset preset = App.TierUpgrade.CurrentLevelItem.iconPreset;
            tierSlot.Set(preset.icon);
            tierSlot.SetPositioning(preset);
        }

        private void HandlePlayButton()
        {
            // The play event is sent before the energy check, so it is logged whether or not the
            // game starts.
            Analytics.PlayGame(App.Energy.TimeToPlay);
            // A successful spend loads gameplay and returns; on failure the code falls through to
            // open the panel named "Energy".
            if (App.Energy.ConsumeEnergy())
            {
                ScenesLoader.LoadGameplay();
                return;
            }
            
            panelManager.Open("Energy", true);
        }

        public void OnScrollSnapElementSelected()
        {
            Analytics.MainHubShow();
        }
    }
}
