using System;

/// <summary>
/// What a UIAnimSequenceStep does; a step may combine several flags.
/// </summary>
[Flags]
public enum SequenceTypes
{
    Wait = 1 << 0,
    Delay = 1 << 1,
    Sequence = 1 << 2,
    Shake = 1 << 3,
    Punch = 1 << 4,
    Fly = 1 << 5,
    Fade = 1 << 6,
    Move = 1 << 7,
    Scale = 1 << 8,
    Rotate = 1 << 9,
    Color = 1 << 10,
    Particle = 1 << 11,
    Animation = 1 << 12,
    Show = 1 << 13,
    Hide = 1 << 14,
    ResetPosition = 1 << 15,
    ResetRotation = 1 << 16,
    ResetScale = 1 << 17,
    Event = 1 << 18
}
