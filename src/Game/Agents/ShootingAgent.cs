/*
 * Enemy agent that, when configured, finds the AIWeaponsSystem among its children, inactive ones
 * included. It exposes that system as WeaponsSystem and passes it the shooting config.
 */
using Game.Configs;
using Game.Environment.ShootingManagement;

namespace Game.Agents
{
    public class ShootingAgent : AiAgent
    {
        public WeaponsSystem WeaponsSystem { get; private set; }

        private ShootingAgentConfig Config => config as ShootingAgentConfig;

        public override void SetConfig(TrackObjectConfig cfg)
        {
            base.SetConfig(cfg);
            var enemyWeaponSystem = GetComponentInChildren<AIWeaponsSystem>(true);
            WeaponsSystem = enemyWeaponSystem;
            enemyWeaponSystem.SetConfig(Config);
        }
    }
}
