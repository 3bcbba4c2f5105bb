/*
 * Immutable payload describing a shot: the projectile spawned, the position it appeared at and the
 * up vector of its direction.
 */
using Game.Shooting.Projectile;
using UnityEngine;

namespace Game.Environment.Signals
{
    public struct GunFiredSignal
    {
        public ProjectileBase Projectile { get; }
        public Vector3 Position { get; }
        public Vector3 UpVector { get; }

        public GunFiredSignal(ProjectileBase projectile, Vector3 position, Vector3 upVector)
        {
            Projectile = projectile;
            Position = position;
            UpVector = upVector;
        }
    }
}
