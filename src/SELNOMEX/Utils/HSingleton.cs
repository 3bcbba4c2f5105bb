using UnityEngine;

namespace SELNOMEX.Utils
{
    /// <summary>
    /// One object of T that lives across scene loads. Instance uses the one in the scene, or
    /// creates it on first use when there is none.
    /// </summary>
    public abstract class HSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    DontDestroyOnLoad(instance.gameObject);
                }

                return instance;
            }
        }
    }
}
