using DG.Tweening;
using Game.Configs;
using Game.Core;
using Game.Track.Api;
using UnityEngine;

namespace Game.Movement.Implementation
{
    /// <summary>
    /// Moves a track object each frame: down with the ground at the session's speed, plus the
    /// object's own velocity, which subclasses give along the direction the object was spawned
    /// facing (its up) at the MovementData speed. An object that leaves the track is despawned.
    /// </summary>
    public abstract class MovementBase : MonoBehaviour
    {
        private const float OFF_TRACK_MARGIN = 2f;
        private const float FAST_SHOW_FACTOR = 2f;

        protected MovementData data;
        protected float speed;
        /// <summary>
        /// Spawn facing; spinning (MovementData.rotate) does not change it.
        /// </summary>
        protected Vector3 direction;
        private Tween speedTween;

        /// <summary>
        /// False while the object holds its place on the screen.
        /// </summary>
        protected virtual bool ScrollsWithGround => true;

        public void SetConfig(MovementData movementData)
        {
            data = movementData;
            speed = data.startSpeed;
            direction = transform.up;
            if (data.rotate)
            {
                transform.rotation = Quaternion.AngleAxis(
                    Random.Range(data.startRotationRange.min, data.startRotationRange.max), Vector3.forward);
            }

            OnConfigured();
        }

        public void TweenSpeed(float time, float maxSpeed)
        {
            speedTween?.Kill();
            speedTween = DOTween.To(() => speed, x => speed = x, maxSpeed, time);
        }

        protected virtual void OnConfigured()
        {
        }

        protected virtual Vector3 GetVelocity() => Vector3.zero;

        /// <summary>
        /// The line in the upper quarter of the track where the boss and the ending portal stop.
        /// </summary>
        protected static float HoldLineY(Boundary boundary) => boundary.top - (boundary.top - boundary.bottom) / 4f;

        protected virtual void Update()
        {
            var boundary = GameplayCore.Track.GetBoundary();
            var position = transform.position;
            // fastShow brings an object that is still above the screen in faster.
            var groundSpeed = !ScrollsWithGround ? 0f
                : GameplayCore.Session.Speed * (data.fastShow && position.y > boundary.top ? FAST_SHOW_FACTOR : 1f);
            var step = (GetVelocity() + Vector3.down * groundSpeed) * Time.deltaTime;
            transform.position = position + step;

            if (data.rotate)
            {
                transform.rotation = Quaternion.AngleAxis(data.rotationSpeed * Time.deltaTime, Vector3.forward) * transform.rotation;
            }

            if (IsOffTrack(transform.position, step, boundary))
            {
                GameplayCore.Spawner.Despawn(gameObject);
            }
        }

        /// <summary>
        /// Objects enter from above the screen, so being above it counts only while moving up.
        /// </summary>
        private static bool IsOffTrack(Vector3 position, Vector3 step, Boundary boundary)
        {
            return position.y < boundary.bottom - OFF_TRACK_MARGIN
                   || position.y > boundary.top + OFF_TRACK_MARGIN && step.y > 0
                   || position.x < boundary.left - OFF_TRACK_MARGIN
                   || position.x > boundary.right + OFF_TRACK_MARGIN;
        }
    }
}
