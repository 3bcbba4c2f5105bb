/*
 * An extension method that treats a null list the same as an empty one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Shared.Utils
{
    public static class ListUtils
    {
        public static bool IsNullOrEmpty<T>(this IList<T> list) => list == null || list.Count == 0;
    }

}
