/*
 * Track object config for pickups. The resource type drives the rest of the inspector: Boost
 * pickups show a boost type, and every other type shows a resource amount. InlineEditor lets the
 * asset be edited in place wherever it is referenced.
 */
using Game.Boosts;
using Game.Pickups;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Game.Configs
{
    [CreateAssetMenu(fileName = "PickupConfig", menuName = "Gameplay/Config/PickupConfig")]
    [InlineEditor(InlineEditorModes.FullEditor, InlineEditorObjectFieldModes.Boxed)]
    public class PickupConfig : TrackObjectConfig
    {
        [BoxGroup("General Settings", true, true)]
        public PickupResourceType pickupResourceType;
        
        [BoxGroup("General Settings", true, true)]
        [ShowIf("pickupResourceType", PickupResourceType.Boost)]
        public BoostType boostType;
        
        [BoxGroup("General Settings", true, true)]
        [HideIf("pickupResourceType", PickupResourceType.Boost)]
        public int resourceAmount;
    }
}
