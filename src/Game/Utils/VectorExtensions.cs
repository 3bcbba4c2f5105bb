using UnityEngine;

namespace Game.Utils
{
    public static class VectorExtensions
    {
        public static Vector3 SetX(this Vector3 vector, float x) => new Vector3(x, vector.y, vector.z);

        public static Vector3 SetY(this Vector3 vector, float y) => new Vector3(vector.x, y, vector.z);

        /// <summary>
        /// A copy with the given coordinates replaced; the others are kept.
        /// </summary>
        public static Vector2 Modify(this Vector2 vector, float? x = null, float? y = null)
        {
            return new Vector2(x ?? vector.x, y ?? vector.y);
        }
    }
}
