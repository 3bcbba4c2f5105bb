/// <summary>
/// Whether a step tweens from its value to the start state or from the start state to its value.
/// </summary>
public enum MotionTypes
{
    From,
    To
}
