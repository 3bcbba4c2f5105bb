using Game.Movement.Implementation;

namespace Game.Movement
{
    /// <summary>
    /// Lies on the ground and scrolls with it.
    /// </summary>
    public class StaticMovement : MovementBase
    {
    }
}
