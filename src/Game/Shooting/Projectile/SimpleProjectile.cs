/*
 * Projectile whose movement type is read from the movement data in its config.
 */
using System;

namespace Game.Shooting.Projectile
{
    public class SimpleProjectile : ProjectileBase
    {
        protected override Type GetMovementType() => config.movementData.movementType.Type;
    }
}
