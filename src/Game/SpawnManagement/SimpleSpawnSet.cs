/*
 * Inspector-editable asset that groups the settings of one spawn set: a curve relating traveled
 * distance to the spacing between spawned objects, an offset on that spacing, a sequence config,
 * an ending portal object and a list of track object configs.
 */
using System.Collections.Generic;
using Game.Configs;
using Game.SpawnManagement.Sequences;
using SELNOMEX.Utils.Configs.API;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Game.SpawnManagement
{
    [CreateAssetMenu(fileName = "SimpleSpawnSet", menuName = "Gameplay/Spawn/Simple Spawn Set")]
    public class SimpleSpawnSet : AbstractConfig
    {
        [BoxGroup("General Settings")]
        [InfoBox("Spawn Distance Curve\nf(y) = spawn distance between objects \nf(x) = traveled distance")]
        public AnimationCurve spawnDistanceCurve;
        
        [BoxGroup("General Settings")]
        public float spawnDistanceOffset = .5f;

        [BoxGroup("Sequence Settings")]
        public SequenceConfig sequences;

        [BoxGroup("Sequence Settings")]
        public TrackObjectConfig endingPortal;

        /// <summary>
        /// Each entry's full inspector is embedded, boxed, inside this asset's inspector, so object
        /// configs can be edited without leaving the set.
        /// </summary>
        [InlineEditor(InlineEditorModes.FullEditor, InlineEditorObjectFieldModes.Boxed)]
        public List<TrackObjectConfig> objects = new List<TrackObjectConfig>();
    }
}
