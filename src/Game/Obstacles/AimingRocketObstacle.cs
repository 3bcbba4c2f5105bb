/*
 * Gives an obstacle all of ObstacleBase's behaviour but moves it with AimingDownMovement instead
 * of staying still.
 */
using System;
using Game.Movement.Implementation;
using Game.Utils;
using Vector3 = UnityEngine.Vector3;

namespace Game.Obstacles
{
    public class AimingRocketObstacle : ObstacleBase
    {
        protected override Type GetMovementType()
        {
            return typeof(AimingDownMovement);
        }
    }
}
