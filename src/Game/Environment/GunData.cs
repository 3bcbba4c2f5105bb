using Game.Environment.GunManagement;
using Game.Shooting.Config;

namespace Game.Environment
{
    /// <summary>
    /// One gun: its mount, its bursts and their projectile. Damage is read by score in ranges of
    /// effectiveRange.
    /// </summary>
    [System.Serializable]
    public class GunData
    {
        public GunPointType pointType;
        public ProjectileConfig projectileConfig;
        public float damage;
        public int effectiveRange;
        public float fireRate;
        public float initialShootingDelay;
        public int count = 1;
        public float burstsOffset;
    }
}
