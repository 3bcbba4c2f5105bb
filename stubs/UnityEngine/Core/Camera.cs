// Stands in for UnityEngine.Camera: an orthographic 2D camera mapping screen/viewport points to the world (draws nothing).
namespace UnityEngine
{
    public partial class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float aspect => (float)Screen.width / Screen.height;

        /// The first enabled camera tagged MainCamera, else the first enabled camera.
        public static Camera main
        {
            get
            {
                // Unity gives null when no enabled camera is tagged MainCamera; this stub falls
                // back to the first enabled camera.
                Camera first = null;
                foreach (var cam in Object.ActiveComponents<Camera>())
                    if (cam.enabled)
                    {
                        if (cam.gameObject.tag == "MainCamera") return cam;
                        first ??= cam;
                    }
                return first;
            }
        }

        /// <summary>
        /// Ignores rotation and the orthographic flag.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - 0.5f) * 2f * orthographicSize * aspect, c.y + (p.y - 0.5f) * 2f * orthographicSize, c.z + p.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3((w.x - c.x) / (2f * orthographicSize * aspect) + 0.5f, (w.y - c.y) / (2f * orthographicSize) + 0.5f, w.z - c.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var v = WorldToViewportPoint(w);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }
}
