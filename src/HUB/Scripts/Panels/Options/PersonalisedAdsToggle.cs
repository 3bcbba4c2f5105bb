/*
 * Toggle whose value lives only in an auto-property of this component, so a change affects nothing
 * outside it.
 */
using Core;
using UnityEngine.Advertisements;

namespace HUB.Scripts.Panels.Options
{
    public class PersonalisedAdsToggle : OptionsToggle
    {
        protected override bool ToggleValue { get; set; }
    }
}
