/*
 * Config asset holding onboarding dialog entries, a glow prefab and button shake settings. Lookups
 * match entries by their index field, not by their position in the array.
 */
using SELNOMEX.Utils.Configs.API;
using Sirenix.OdinInspector;

using System.Linq;
using TypeReferences;
using UnityEngine;

namespace Game.Tutorial
{
    [CreateAssetMenu(fileName = "OnboardingConfig", menuName = "Hub/Config/OnboardingConfig")]
    public class OnboardingConfig : AbstractConfig
    {
        public Vector3 strenght;
        public float delay;
        public bool enabled;
        
        [Header("Glow prefab")] 
        public GameObject glow;
        
        [Header("Onboarding data")] 
        public IndexToOnboardingData[] onboardingDialogs;
        
        /// <summary>
        /// Returns the first entry whose index matches, so with duplicate indices the later ones
        /// are never found. With no match it returns false and null data.
        /// </summary>
        public bool TryGetDialogData(int index, out IndexToOnboardingData data)
        {
            data = null;
            var toOnboardingData = 
                onboardingDialogs.FirstOrDefault(p => p.index.Equals(index));

            if (toOnboardingData == null) { return false; }
            
            data = toOnboardingData;
            return true;
        }

        public int CountOnboardingSteps(int indexToOnboardingData)
        {
            int steps = 0;
            // Counts the dialogs of every entry with a lower index, whatever the array order. For
            // example, entries indexed 0 (2 dialogs) and 1 (3 dialogs) give 5 for index 2 and 0
            // for index 0.
            var data = onboardingDialogs.Where(p => p.index < indexToOnboardingData);
            if (data.Any())
            {
                steps += data.Sum(p => p.GetSteps());
            }
            
            return steps;
        }
        
        [Header("Button shake animation")] 
        public float duration = 0.3f;
        public int vibrato = 20;
    }
}
