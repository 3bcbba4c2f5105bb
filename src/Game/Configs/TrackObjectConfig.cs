/*
 * Abstract base for spawnable track objects, holding the prefab, destroy visuals and sounds,
 * movement settings, spawn weight and size, a loot table and a minimum spawn score. The custom
 * effect prefab and the animation are shown only for the matching destroyEffect value, but both
 * stay serialized whatever is selected.
 */
using Core.Sound;
using Game.Animations;
using Game.Effects.Api;
using SELNOMEX.Utils.Configs.API;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Game.Configs
{
    public abstract class TrackObjectConfig : AbstractConfig
    {
        [BoxGroup("General Settings", true, true)]
        public GameObject prefab;
        
        [BoxGroup("General Settings", true, true)]
        public VisualEffectType destroyEffect;
        
        [BoxGroup("General Settings", true, true)]
        [ShowIf(nameof(destroyEffect), VisualEffectType.Custom)]
        public GameObject customDestroyEffect;
        
        [BoxGroup("General Settings", true, true)]
        [ShowIf(nameof(destroyEffect), VisualEffectType.Animation)]
        public AnimationData animation;
        
        [BoxGroup("General Settings", true, true)]
        public SoundType destroySound;
        
        [BoxGroup("General Settings", true, true)]
        public SoundType showSound;
        
        [BoxGroup("General Settings", true, true)]
        public SoundType offScreenSound;

        [BoxGroup("Movement", true, true)]
        [HideLabel, InlineProperty]
        public MovementData movementData;

        /// <summary>
        /// The 0 to 100 limit comes from Unity's Range attribute, which constrains only the
        /// inspector slider; values set from code are not clamped.
        /// </summary>
        [BoxGroup("General Settings", true, true)]
        [Range(0, 100)]
        public float spawnWeight;

        [BoxGroup("General Settings", true, true)]
        [Range(0, 100)]
        public float size;
		    
        /// <summary>
        /// PropertyOrder 10 places the loot table after the other inspector groups.
        /// </summary>
        [PropertyOrder(10)]
        [HideLabel]
        [InlineProperty]
        public LootTable lootTable;
        
        [BoxGroup("Spawning", true, true)]
        public int minSpawnScore;
    }
}
