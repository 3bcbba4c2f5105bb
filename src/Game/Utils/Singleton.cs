using UnityEngine;

namespace Game.Utils
{
    /// <summary>
    /// One scene object of T reachable from static code. Instance is looked up on first use, since
    /// Awake order isn't fixed, and again once the found object is destroyed; it is null when the
    /// scene holds none.
    /// </summary>
    public abstract class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        private static T instance;

        public static T Instance => instance != null ? instance : instance = FindObjectOfType<T>();

        private void OnApplicationQuit()
        {
            OnHApplicationQuit();
        }

        protected virtual void OnHApplicationQuit()
        {
        }
    }
}
