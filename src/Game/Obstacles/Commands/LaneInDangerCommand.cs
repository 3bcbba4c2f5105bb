/*
 * Spawns a warning indicator lined up with a threatened track object and binds it to that object.
 * The struct only stores the prefab and the target. Positions are read when Execute runs, not when
 * the command is built.
 */
using Game.Agents;
using Game.Obstacles.Indicators;
using Game.Utils.Commands;
using Game.Core;
using UnityEngine;


namespace Game.Obstacles.Commands
{
    public struct LaneInDangerCommand : ICommand
    {
        private readonly TrackObject targetObject;
        private readonly WarningIndicator warningPrefab;

        public LaneInDangerCommand(WarningIndicator warningPrefab, TrackObject targetObject)
        {
            this.targetObject = targetObject;
            this.warningPrefab = warningPrefab;
        }

        public void Execute()
        {
            // The two-argument Vector3 sets z to 0. X follows the target's current x, and y comes
            // from the prefab's configured row.
            var warning = GameplayCore.Spawner.Spawn<WarningIndicator>(warningPrefab.gameObject,
                new Vector3(targetObject.transform.position.x, warningPrefab.SpawnYPos));
            
            warning.Init(targetObject);
        }
    }
}
