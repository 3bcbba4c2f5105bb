/*
 * Draws gizmos for the TrackBehaviour on the same object, in the editor as well: the track's left
 * and right boundaries as vertical lines rising from this object's height, and a sphere of the
 * chosen radius at the x position of the chosen lane.
 */
using Game.Track.Api;
using UnityEngine;

namespace Game.Track
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(TrackBehaviour))]
    public class TrackDebugBehaviour : MonoBehaviour
    {
        [SerializeField]
        private int laneNumber;

        [SerializeField]
        private float objRadius;

        private TrackBehaviour trackBehaviour;
        
        /// <summary>
        /// ExecuteInEditMode makes Awake run in the editor too, so the cached TrackBehaviour exists
        /// when gizmos draw there.
        /// </summary>
        private void Awake()
        {
            trackBehaviour = GetComponent<TrackBehaviour>();
        }

        private void OnDrawGizmos()
        {
            var eyePosition = transform.position;

            Boundary boundary = trackBehaviour.GetBoundary();
            
            var boundaryLeft = new Vector2(boundary.left, eyePosition.y);
            // The lines have a fixed length of 1000 units upward rather than the track's real
            // extent.
            var upperBoundaryLeft = new Vector2(boundary.left, eyePosition.y + 1000f);

            var boundaryRight = new Vector2(boundary.right, eyePosition.y);
            var upperBoundaryRight = new Vector2(boundary.right, eyePosition.y + 1000f);
            
            Gizmos.DrawLine(boundaryLeft, upperBoundaryLeft);
            Gizmos.DrawLine(boundaryRight, upperBoundaryRight);

            var xPosition = trackBehaviour.GetLanePosition(laneNumber);
            
            Gizmos.DrawSphere(new Vector3(xPosition, eyePosition.y, 0f), objRadius);
        }
    }
}
