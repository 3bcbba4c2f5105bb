/*
 * Adds health to a track object: SetConfig sets Health up from the agent config, and Awake hooks
 * Health.OnDeath to Die. Die runs the base death steps and then the explosion.
 */
using Game.Agents.Health;
using Game.Configs;
using Game.Core;
using UnityEngine;

namespace Game.Agents
{
    public abstract class Agent : TrackObject
    {
        public Health.Health Health { get; } = new Health.Health();
        public float Damage => Config.damage;

        public override bool IsAlive => Health.IsAlive;

        protected AgentConfig Config => config as AgentConfig;

        public override void SetConfig(TrackObjectConfig cfg)
        {
            base.SetConfig(cfg);
            // The second argument is 1 here; PlayerAgent calls Setup again with its armor
            // multiplier.
            Health.Setup(Config.health, 1f);
        }

        protected override void Die()
        {
            base.Die();
            Explode();
        }

        protected override void Awake()
        {
            base.Awake();
            Health.OnDeath += Die;
        }

        private void Explode()
        {
            if (Config.explostionData.IsValid())
            {
                GameplayCore.ObjectManager.HitAgentsInRange(transform.position, Config.explostionData);
            }
        }
    }
}
