/*
 * Plain holder for an integer damage value.
 */
namespace Game.Shooting.Projectile
{
    public class ProjectileModel
    {
        public int Damage { get; set; }
    }
}
