/*
 * Command run on a boss's death. It finishes the current world, starts the world-ending game
 * state, plays the boss's animation at its position, clears the screen and then enables the death
 * slow-motion effect.
 */
using Core.Application;
using Game.Configs;
using Game.Core;
using Game.Utils.Commands;

namespace Game.Agents.Commands
{
    public class OnBossDiedCommand : ICommand
    {
        private BossAgent bossAgent;
        private AgentConfig config;

        public OnBossDiedCommand(BossAgent bossAgent, AgentConfig config)
        {
            this.bossAgent = bossAgent;
            this.config = config;
        }

        public void Execute()
        {
            App.Worlds.FinishWorld();
            GameplayCore.GameStateController.StartWorldEnding();
            // Uses the config's animation field, which TrackObjectConfig shows in the inspector
            // only when destroyEffect is Animation.
            GameplayCore.EffectsController.SpawnSpriteAnimationEffect(config.animation, bossAgent.transform.position);
            GameplayCore.ObjectManager.WipeScreen();
            
            GameplayCore.EffectsController.EnableDeathSlowmoEffect(0.3f, 0.2f, 2f);
        }
    }
}
