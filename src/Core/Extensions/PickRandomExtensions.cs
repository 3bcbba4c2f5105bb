using System.Collections.Generic;

namespace Core.Extensions
{
    public static class PickRandomExtensions
    {
        /// <summary>
        /// A random element of the list; an empty list throws.
        /// </summary>
        public static T PickRandom<T>(this IList<T> list)
        {
            return list[UnityEngine.Random.Range(0, list.Count)];
        }
    }
}
