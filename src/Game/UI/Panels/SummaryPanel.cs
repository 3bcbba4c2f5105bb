/*
 * Shows summary subpanels one after another. Activation resets the index and shows the first
 * showable subpanel, and each NextPanel call hides the previous one and activates the next.
 * Subpanels that cannot be shown get OnPanelSkipped instead, and once the list is exhausted a
 * summary-concluded command fires.
 */
using Core;
using Core.Application;
using Game.Core.Commands;
using Game.Utils;
using Game.Utils.Commands;
using Game.Core;
using SELNOMEX.Utils;
using SELNOMEX.Utils.Configs.API;
using Shared.WindowSystem.Popups;
using System.Collections.Generic;
using SELNOMEX.Utils.Extensions;

using Shared.UI;
using Shared.WindowSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Panels
{
    public class SummaryPanel : PanelBase
    {
        [Header("SubPanels")]
        [SerializeField] private List<SummarySubpanel> subPanels;

        private int panelIndex;
        
        protected override void OnActivate()
        {
            base.OnActivate();
            Analytics.OnSummaryWindowShown();
            App.Sound.PlaySummaryMusic();
            panelIndex = 0;
            NextPanel();
        }

        protected override void OnDeactivate()
        {
            base.OnDeactivate();
        }

        public void NextPanel()
        {
            // panelIndex points one past the last handled subpanel, so index - 1 is the one to
            // hide.
            if (panelIndex > 0)
            {
                subPanels[panelIndex - 1].gameObject.SetActive(false);
            }

            if (panelIndex >= subPanels.Count)
            {
                FireSummaryConcluced();
                return;
            }

            var panel = subPanels[panelIndex];
            var canBeShown = panel.CanBeShown();
            panel.gameObject.SetActive(canBeShown);

            panelIndex++;
            // Recurses through consecutive unshowable panels. If every remaining panel is skipped,
            // the final call fires the concluded command.
            if (!canBeShown)
            {
                panel.OnPanelSkipped();
                NextPanel();
                return;
            }
        }

        private void FireSummaryConcluced()
        {
            CommandManager.Fire<OnGameSummaryConcludedCommand>();
        }
    }
}
