/*
 * Polls the pointer position and the left mouse button each frame while enabled, and stores them
 * in Position and State. OnStateChanged is raised only when the state flips. Disabling forces
 * Notpressed, so listeners see a release.
 */
using System;
using Game.Input.Api;
using UnityEngine;

namespace Game.Input.Implementation
{
    /// <summary>
    /// Reads the first touch through the engine's mouse emulation. While disabled the finger
    /// counts as lifted.
    /// </summary>
    public class PlayerInputController : MonoBehaviour, ITouchInput
    {
        public event Action<TouchState> OnStateChanged;

        /// <summary>
        /// Starts false, so nothing is read until IsEnabled is set to true.
        /// </summary>
        private bool isEnabled;

        public bool IsEnabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                if (!isEnabled)
                {
                    // Update stops polling once disabled, so a press held at that moment is
                    // released here.
                    SetState(TouchState.Notpressed);
                }
            }
        }

        public TouchState State { get; private set; }
        public Vector2 Position { get; private set; }

        private void Update()
        {
            if (!isEnabled) return;

            // While disabled, Position is not updated and keeps its last value.
            Position = UnityEngine.Input.mousePosition;
            SetState(UnityEngine.Input.GetMouseButton(0) ? TouchState.Pressed : TouchState.Notpressed);
        }

        private void SetState(TouchState state)
        {
            // Without this check, every frame of a hold would raise the event again.
            if (State == state) return;

            State = state;
            OnStateChanged?.Invoke(state);
        }
    }
}
