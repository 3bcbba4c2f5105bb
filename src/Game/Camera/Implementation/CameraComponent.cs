using Game.Boosts;
using Game.Camera.Config;
using Game.Core;
using UnityEngine;

namespace Game.Camera.Implementation
{
    /// <summary>
    /// The orthographic gameplay camera. It zooms out while Nitro is active and gives the screen
    /// edges in world units.
    /// </summary>
    public class CameraComponent : MonoBehaviour
    {
        [SerializeField] private CameraConfig config;
        [SerializeField] private UnityEngine.Camera targetCamera;

        /// <summary>
        /// These move with the Nitro zoom, because orthographicSize changes every frame while
        /// zooming.
        /// </summary>
        public Vector3 TopScreenWorldPosition => transform.position + Vector3.up * targetCamera.orthographicSize;
        public Vector3 BottomScreenWorldPosition => transform.position + Vector3.down * targetCamera.orthographicSize;
        /// <summary>
        /// orthographicSize is half the view height. For example, size 10 on a 1920-pixel-high
        /// screen gives 20 / 1920 ≈ 0.0104 units per pixel.
        /// </summary>
        public float WorldUnitsPerPixel => 2f * targetCamera.orthographicSize / Screen.height;

        private void Awake()
        {
            targetCamera.orthographicSize = config.normalZoom;
            var position = transform.position;
            // Only z is set from the config; x and y stay where the scene put them.
            transform.position = new Vector3(position.x, position.y, config.zOffset);
        }

        private void Update()
        {
            var zoom = GameplayCore.Boosts.IsActive(BoostType.Nitro) ? config.boostZoom : config.normalZoom;
            // Lerp clamps t at 1, so lerpFactor * deltaTime ≥ 1 snaps at once. A factor of 5 at 60
            // fps closes about 8% of the remaining gap each frame.
            targetCamera.orthographicSize = Mathf.Lerp(targetCamera.orthographicSize, zoom, config.lerpFactor * Time.deltaTime);
        }
    }
}
