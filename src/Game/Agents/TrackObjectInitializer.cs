using Game.Configs;
using Game.Environment.ShootingManagement;
using UnityEngine;

namespace Game.Agents
{
    /// <summary>
    /// Configures objects placed directly in a scene; it needs a TrackObject and a child
    /// WeaponsSystem.
    /// </summary>
    public class TrackObjectInitializer : MonoBehaviour
    {
        public TrackObjectConfig agentConfig;

        /// <summary>
        /// Runs in Start, after the agent's OnEnable has set IsAlive, which SetConfig's show sound
        /// needs.
        /// </summary>
        private void Start()
        {
            var agent = GetComponent<TrackObject>();
            agent.SetConfig(agentConfig);
            // Gives the weapons the agent's team so that hits are resolved per team.
            GetComponentInChildren<WeaponsSystem>().TeamId = agent.TeamId;
        }
    }
}
