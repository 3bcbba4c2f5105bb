/*
 * Shows a spawned sequence's info label, but only when the sequence has one and no Nitro boost is
 * active.
 */
using Game.Boosts;
using Game.Core.Managers;
using Game.SpawnManagement.Sequences;
using Game.Utils.Commands;

namespace Game.Core.Commands
{
    public class OnSequenceSpawnedCommand : ICommand
    {
        private Sequence sequence;
        /// <summary>
        /// The property is evaluated on every access, so it reflects the boost state when Execute
        /// runs, not when the command was built.
        /// </summary>
        private bool IsNitroActive => GameplayCore.Boosts.IsActive(BoostType.Nitro);
        public OnSequenceSpawnedCommand(Sequence sequence)
        {
            this.sequence = sequence;
        }
        
        public void Execute()
        {
            if (sequence.hasInfoLabel && !IsNitroActive)
            {
                GameplayCore.EffectsController.TextInfos.ShowInfo(sequence.infoType);
            }
        }
    }
}
