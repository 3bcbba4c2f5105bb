using Game.Core;
using Game.Track.Api;
using UnityEngine;

namespace Game.Track
{
    /// <summary>
    /// The track is centred on this object's x: its lanes side by side, bounded above and below by
    /// the screen edges.
    /// </summary>
    public class TrackBehaviour : MonoBehaviour
    {
        [SerializeField] private TrackConfig config;

        private float Width => config.numberOfLanes * config.laneWidth;

        public Boundary GetBoundary()
        {
            var camera = GameplayCore.CameraController;
            return new Boundary
            {
                left = transform.position.x - Width / 2f,
                right = transform.position.x + Width / 2f,
                top = camera.TopScreenWorldPosition.y,
                bottom = camera.BottomScreenWorldPosition.y
            };
        }

        /// <summary>
        /// The centre of the lane, counted from 0 on the left.
        /// </summary>
        public float GetLanePosition(int lane)
        {
            return transform.position.x - Width / 2f + config.laneWidth * (lane + 0.5f);
        }
    }
}
