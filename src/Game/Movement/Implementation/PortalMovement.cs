using Game.Core;

namespace Game.Movement.Implementation
{
    /// <summary>
    /// Comes down with the ground and stops in the upper quarter of the track.
    /// </summary>
    public class PortalMovement : MovementBase
    {
        public bool IsOnTargetPosition => transform.position.y <= HoldLineY(GameplayCore.Track.GetBoundary());

        protected override bool ScrollsWithGround => !IsOnTargetPosition;
    }
}
