/*
 * Shooting agent config extended with a display name, an avatar sprite and the obstacle spawn
 * entries for this boss.
 */
using Game.Environment;
using UnityEngine;

namespace Game.Configs
{
    [CreateAssetMenu(fileName = "BossConfig", menuName = "Gameplay/Config/Agents/BossConfig")]
    public class BossConfig : ShootingAgentConfig
    {
        public string agentName;
        public Sprite avatarIcon;
        public ObstacleSpawnData[] obstacleSpawns;
    }
}
