using System.Collections;
using UnityEngine;

namespace SELNOMEX.Utils
{
    /// <summary>
    /// Runs coroutines for static code and structs on one object that outlives scene loads.
    /// </summary>
    public class CoroutineManager : HSingleton<CoroutineManager>
    {
        public new static Coroutine StartCoroutine(IEnumerator routine)
        {
            return ((MonoBehaviour) Instance).StartCoroutine(routine);
        }
    }
}
