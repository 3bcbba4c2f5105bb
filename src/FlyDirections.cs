/// <summary>
/// Indexes UIAnimSequenceStep.TravelDirections, so the order is left, right, up, down.
/// </summary>
public enum FlyDirections
{
    Left,
    Right,
    Up,
    Down
}
