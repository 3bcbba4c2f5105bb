/*
 * Enemy agent that, when configured, finds the HealingSystem among its children, inactive ones
 * included. It keeps that system for others to read and passes it the healing data from its
 * config.
 */
using Game.Agents.Commands;
using Game.Configs;
using Game.Healing;
using Game.Utils.Commands;
using UnityEngine;

namespace Game.Agents
{
    public class HealingAgent : AiAgent
    {
        public HealingSystem HealingSystem { get; private set; }

        private HealingAgentConfig Config => config as HealingAgentConfig;

        public override void SetConfig(TrackObjectConfig cfg)
        {
            base.SetConfig(cfg);
            var healer = GetComponentInChildren<HealingSystem>(true);
            HealingSystem = healer;
            healer.SetHealData(Config.healingData);
        }
    }
}
