/*
 * Writes a level as current/max text, e.g. 3/10. Subclasses override Set to draw it another way,
 * and nothing is written without a text component.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace HUB.Scripts.Widgets
{
    public class LevelsWidget : MonoBehaviour
    {
        private String FORMAT = "{0}/{1}";
        
        [SerializeField] private TextMeshProUGUI levelText;

        
        public virtual void Set(int currentLevel, int maxLevel)
        {
            if (levelText != null)
            {
                levelText.text = String.Format(FORMAT, currentLevel, maxLevel);
            }
        }
    }
}
