/*
 * Simple projectile subtype that adds no members of its own; HomingMissile derives from it.
 */
namespace Game.Shooting.Projectile
{
    public class MissileProjectile : SimpleProjectile{}
}
