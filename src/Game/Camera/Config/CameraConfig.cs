/*
 * Asset holding camera tuning values: zoom for normal play and for boosts, a lerp factor, a z
 * offset and a maximum inclination.
 */
using UnityEngine;

namespace Game.Camera.Config
{
    [CreateAssetMenu(fileName = "CameraConfig", menuName = "Gameplay/Config/Camera/CameraConfig")]
    public class CameraConfig : ScriptableObject
    {
        public float normalZoom = 5f;
        public float boostZoom = 8f;

        public float lerpFactor = 0.5f;
        public float zOffset = -10f;

        public float maxInclination = 1f;
    }

}
