/// <summary>
/// The transform channel a shake, punch or reset acts on.
/// </summary>
public enum ControlTypes
{
    Position,
    Rotation,
    Scale
}
