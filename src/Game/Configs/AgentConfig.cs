/*
 * Inspector-edited agent stats (health, damage, points) and explosion settings, added on top of
 * the shared track object settings; ExplosionData is a serializable block embedded inline.
 */
using Game.Animations;
using Game.Effects.Api;
using Game.Utils;
using SELNOMEX.Utils.Configs.API;
using Sirenix.OdinInspector;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Game.Configs
{
    [CreateAssetMenu(fileName = "AgentConfig", menuName = "Gameplay/Config/Agents/AgentConfig")]
    public class AgentConfig : TrackObjectConfig
    {
        [BoxGroup("Stats", true, true)] 
        public float health;
        
        [BoxGroup("Explosion", true, true)]
        [InlineProperty, HideLabel]
        public ExplosionData explostionData;

        [BoxGroup("Stats", true, true)] 
        public float damage;
        
        [BoxGroup("Stats", true, true)] 
        public int points;
    }
    
    [System.Serializable]
    public class ExplosionData
    {
        public float range;
        public float damage;
        /// <summary>
        /// explosionTime defaults to a 0 to 1 range.
        /// </summary>
        public MinMaxRange.MinMaxFloat explosionTime = new MinMaxRange.MinMaxFloat(0, 1);

        /// <summary>
        /// An explosion counts as set only when both range and damage are positive; a zero in
        /// either disables it.
        /// </summary>
        public bool IsValid()
        {
            return range > 0 && damage > 0;
        }
    }
}
