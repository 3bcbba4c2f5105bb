// Stands in for SRF (StompyRobot framework) GameObject extensions: RemoveComponentIfExists.
using UnityEngine;

namespace SRF
{
    public static partial class SRFGameObjectExtensions
    {
        public static void RemoveComponentIfExists<T>(this GameObject obj) where T : Component
        {
            var component = obj.GetComponent<T>();
            if (component != null) Object.Destroy(component);
        }
    }
}
