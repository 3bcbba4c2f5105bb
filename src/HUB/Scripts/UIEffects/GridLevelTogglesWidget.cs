/*
 * Shows a level as a row of toggles plus lock images. Set stores the values and redraws at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HUB.Scripts.UIEffects
{
    public class GridLevelTogglesWidget : MonoBehaviour
    {
        [SerializeField] private List<Toggle> toggles;
        [SerializeField] private List<Image> lockeds;
        private int currentLevel;
        private int currentAmount;
        private int maxAmount;
        private int levelFactor;
        
        public void Set(int currentLevel, int currentAmount, int maxAmount, int levelFactor)
        {
            this.currentLevel = currentLevel;
            this.maxAmount = maxAmount;
            this.levelFactor = levelFactor;
            this.currentAmount = currentAmount;

            SetupToggles();
        }

        private void SetupToggles()
        {
            for (var i = 0; i < toggles.Count; i++)
            {
                // Toggles with an index below currentLevel are on, but all of them are off while
                // currentAmount is 0 or less.
                toggles[i].isOn = i < currentLevel && currentAmount > 0;
            }
            
            for (var i = 0; i < lockeds.Count; i++)
            {
                // Lock i stays shown until the amount reaches (i + 1) × levelFactor. With factor 5
                // and amount 12, locks 0 and 1 are hidden and lock 2 stays on, since 15 > 12.
                lockeds[i].enabled = (i + 1) * levelFactor > currentAmount;
            }
        }
    }
}
