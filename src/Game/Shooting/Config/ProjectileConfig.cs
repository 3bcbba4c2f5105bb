/*
 * Track object settings for projectiles, adding a prefab field for the muzzle.
 */
using Game.Configs;
using UnityEngine;

namespace Game.Shooting.Config
{
    [CreateAssetMenu(fileName = "ProjectileConfig", menuName = "Gameplay/Config/Projectiles/ProjectileConfig")]
    public class ProjectileConfig : TrackObjectConfig
    {
        public GameObject muzzlePrefab;
    }
}
