using UnityEngine;

namespace Core.SceneManagement
{
    /// <summary>
    /// The loading screen object App keeps across scene loads; it has no behaviour of its own.
    /// </summary>
    public class LoadingScreen : MonoBehaviour
    {
    }
}
