/*
 * Its rotationSpeed hides MovementData's field; references typed as the base read the inherited
 * value.
 */
namespace Game.Configs
{
    [System.Serializable]
    public class DirectedMovementData : MovementData
    {
        public new float rotationSpeed;
    }
}
