/*
 * Serializable onboarding dialog data: each IndexToOnboardingData ties an index and an optional
 * extra condition type to an ordered array of dialog entries. The number of entries is its step
 * count.
 */
using System;
using Sirenix.OdinInspector;
using TypeReferences;
using UnityEngine;

namespace Game.Tutorial
{
    [Serializable]
    public class DialogData
    {
        /// <summary>
        /// When false, the inspector hides the position field.
        /// </summary>
        public bool isCustomDialogPosition;
        [ShowIf(nameof(isCustomDialogPosition), true)]
        public Vector3 position;
        [Multiline]
        public string text;
    }
    
    [Serializable]
    public class IndexToOnboardingData
    {
        public int index;
        [ClassExtends(typeof(OnboardingConditions.OnboardingSharedCondition))]
        public ClassTypeReference additionalCondition;
        public DialogData[] dialogData;
        
        public int GetSteps()
        {
            return dialogData.Length;
        }
    }
}
