/*
 * Agent config extended with an array of shooting data entries; boss configs build on it.
 */
using Game.Environment;
using UnityEngine;

namespace Game.Configs
{
    [CreateAssetMenu(fileName = "ShootingAgentConfig", menuName = "Gameplay/Config/Agents/ShootingAgentConfig")]
    public class ShootingAgentConfig : AgentConfig
    {
        public AIShootingData[] shootingData;
    }
}
