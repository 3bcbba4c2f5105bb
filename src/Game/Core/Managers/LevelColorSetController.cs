/*
 * Tracks which portal color set of the current world is active and when the next portal may
 * appear. The score threshold is a percentage of the world's finish points for the next set.
 * CanChangeSet becomes true once the total score reaches that threshold, a next set exists and no
 * portal is present. ChangeBackground advances the set and recomputes the threshold, and events
 * notify listeners of set and material changes.
 */
using Game.Utils;
using Game.Worlds.Portals;
using UnityEngine;
using UnityEngine.Events;
using App = Core.Application.App;

namespace Game.Core.Managers
{
    public class LevelColorSetController : MonoBehaviour
    {
        /// <summary>
        /// Starting at int.MaxValue keeps CanChangeSet false until a threshold is computed.
        /// </summary>
        private int pointsToChangeSet = int.MaxValue;

        private int currentSetIdx = 0;

        private static PortalsConfig PortalConfig => App.Worlds.CurrentWorld.Portals;

        public PortalData CurrentPortalData => PortalConfig.GetPortalData(currentSetIdx);
        public PortalData NextPortalData => PortalConfig.GetPortalData(currentSetIdx + 1);

        /// <summary>
        /// The check that no portal is present prevents a second portal while one is already on
        /// screen.
        /// </summary>
        public bool CanChangeSet => HasNextPortal && GameplayCore.ScoreManager.TotalScore >= pointsToChangeSet &&
                                      GameplayCore.ObjectManager.Portal == null;
        private bool HasNextPortal => PortalConfig.PortalsCount > currentSetIdx + 1;

        public event UnityAction<PortalData> OnSetChanged;
        public event UnityAction<Material> OnPortalMaterialSet;

        private void Start()
        {
            UpdateSetData();
            OnSetChanged?.Invoke(CurrentPortalData);
        }

        private void UpdateSetData()
        {
            if (HasNextPortal)
            {
                // For example, a factor of 0.25 and 1000 finish points give a threshold of 250.
                pointsToChangeSet = (PortalConfig.GetPercentageFactorToShowPortal(currentSetIdx + 1) *
                                     App.Worlds.CurrentWorld.FinishPoints).RoundToNearest(1);
            }
        }

        /// <summary>
        /// Set the portal material for the fade in effect
        /// </summary>
        public void SetSpaceMaterial()
        {
            OnPortalMaterialSet?.Invoke(PortalConfig.PortalMaterial);
        }

        /// <summary>
        /// Change background and animate Entering new set
        /// </summary>
        public void ChangeBackground()
        {
            // The threshold is recomputed only when a further set exists; otherwise the old value
            // stays, but HasNextPortal already blocks changes.
            currentSetIdx++;
            OnSetChanged?.Invoke(CurrentPortalData);

            UpdateSetData();
        }
    }
}
