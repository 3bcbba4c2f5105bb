/*
 * Projectile settings for a homing missile: how fast it rotates and which provider supplies its
 * target.
 */
using UnityEngine;

namespace Game.Shooting.Config
{
    [CreateAssetMenu(fileName = "HomingMissileConfig", menuName = "Gameplay/Config/Projectiles/HomingMissileConfig")]
    public class HomingMissileConfig : ProjectileConfig
    {
        public float rotationSpeed;
        public TargetProvider targetProvider;
    }
}
