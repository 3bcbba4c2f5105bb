// Stands in for UnityEngine.Gizmos: editor drawing, nothing to draw headless.
namespace UnityEngine
{
    public partial class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
