/// <summary>
/// How a step's first tween joins the sequence; End also closes the group of steps before it.
/// </summary>
public enum FlowTypes
{
    Append,
    Join,
    End
}
