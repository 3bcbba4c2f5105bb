/*
 * Shakes the camera for the set time and amount when this object is enabled, disabled, or both, as
 * the two flags choose.
 */
using Game.Core;
using UnityEngine;

namespace Game.Camera.Implementation
{
    public class CameraShakeActivator : MonoBehaviour
    {
        public float time;
        public float amount;
        public bool onEnable;
        public bool onDisable;

        private void OnEnable()
        {
            if (onEnable)
            {
                GameplayCore.CameraShake.Shake(time, amount);
            }
        }

        private void OnDisable()
        {
            // Only the disable path checks that CameraShake still exists.
            if (onDisable && GameplayCore.CameraShake != null)
            {
                GameplayCore.CameraShake.Shake(time, amount);
            }
        }
    }
}
