using Core.Application;
using Game.Core;
using Game.Input.Api;
using Game.Movement.Implementation;
using Game.Utils;
using UnityEngine;

namespace Game.Movement
{
    /// <summary>
    /// Steers sideways by the finger's drag, scaled by the player's input sensitivity and kept
    /// within the track. It does not scroll and is never despawned for leaving the track.
    /// </summary>
    public class InputMovement : MovementBase
    {
        private Vector2 lastPosition;
        private bool wasPressed;

        protected override void Update()
        {
            var input = GameplayCore.PlayerInput;
            var isPressed = input.State == TouchState.Pressed;

            if (isPressed && wasPressed)
            {
                var boundary = GameplayCore.Track.GetBoundary();
                var drag = (input.Position.x - lastPosition.x) * GameplayCore.CameraController.WorldUnitsPerPixel
                                                               * App.PlayerProfile.SettingsData.InputSensitivity;
                transform.position = transform.position.SetX(
                    Mathf.Clamp(transform.position.x + drag, boundary.left, boundary.right));
            }

            lastPosition = input.Position;
            wasPressed = isPressed;
        }
    }
}
