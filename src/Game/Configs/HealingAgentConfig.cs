/*
 * Agent config that adds healing settings to the agent's stats as its own asset type.
 */
using Game.Healing;
using UnityEngine;

namespace Game.Configs
{
    [CreateAssetMenu(fileName = "HealingAgentConfig", menuName = "Gameplay/Config/Agents/HealingAgentConfig")]
    public class HealingAgentConfig : AgentConfig
    {
        public HealingData healingData;
    }
}
