using System;
using UnityEngine;

namespace Game.Input.Api
{
    /// <summary>
    /// The player's finger: whether it is down and where, in screen pixels.
    /// </summary>
    public interface ITouchInput
    {
        event Action<TouchState> OnStateChanged;
        bool IsEnabled { get; set; }
        TouchState State { get; }
        Vector2 Position { get; }
    }
}
