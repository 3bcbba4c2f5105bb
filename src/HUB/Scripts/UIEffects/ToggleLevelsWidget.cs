/*
 * Draws levels as a row of toggles, one per level, cloned from a template under this transform.
 * Set rebuilds the row only when maxLevel differs from the toggle count, then turns on the first
 * currentLevel toggles.
 */
using System.Collections.Generic;
using HUB.Scripts.Widgets;
using UnityEngine;
using UnityEngine.UI;

namespace HUB.Scripts.UIEffects
{
    public class ToggleLevelsWidget : LevelsWidget
    {
        [SerializeField] private Toggle toggleTemplate;

        private List<Toggle> toggles = new List<Toggle>();

        /// <summary>
        /// Unlike the base Set, this writes no level text.
        /// </summary>
        public override void Set(int currentLevel, int maxLevel)
        {
            if (maxLevel != toggles.Count)
            {
                SetMax(maxLevel);    
            }

            SetActive(currentLevel);
        }

        private void SetMax(int max)
        {
            // The template itself counts as the first toggle, so three levels need only two
            // clones.
            if (!toggles.Contains(toggleTemplate))
            {
                toggles.Add(toggleTemplate);
            }

            var countDifference = max - toggles.Count;
            if (countDifference > 0)
            {
                for (int i = 0; i < countDifference; i++)
                {
                    toggles.Add(Instantiate(toggleTemplate, transform));    
                }
            }

            if (countDifference < 0)
            {
                // Removes and destroys from the end of the list, so clones go before the template.
                for (int i = 0; i < Mathf.Abs(countDifference); i++)
                {
                    var toggle = toggles[toggles.Count - 1];
                    toggles.Remove(toggle);
                    Destroy(toggle.gameObject);
                }
            }
        }

        private void SetActive(int active)
        {
            for (int i = 0; i < toggles.Count; i++)
            {
                // Each toggle is activated here, the template included.
                toggles[i].gameObject.SetActive(true);
                toggles[i].isOn = i < active;
            }
        }
    }
}
