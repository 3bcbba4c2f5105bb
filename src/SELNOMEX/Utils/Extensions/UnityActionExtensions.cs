using UnityEngine.Events;

namespace SELNOMEX.Utils.Extensions
{
    public static class UnityActionExtensions
    {
        /// <summary>
        /// Invokes the action if it is set.
        /// </summary>
        public static void Dispatch(this UnityAction action)
        {
            action?.Invoke();
        }
    }
}
