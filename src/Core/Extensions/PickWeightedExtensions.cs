using System;
using System.Collections.Generic;
using System.Linq;
using Random = UnityEngine.Random;

namespace Core.Extensions
{
    public static class PickWeightedExtensions
    {
        /// <summary>
        /// Picks an element with a chance in proportion to its weight, e.g. weights 1 and 3 give
        /// 25% and 75%. Default when no element has a weight above zero.
        /// </summary>
        public static T PickWeighted<T>(this IList<T> list, Func<T, float> weight)
        {
            var roll = Random.value * list.Sum(x => Math.Max(0f, weight(x)));
            foreach (var item in list)
            {
                var itemWeight = weight(item);
                if (itemWeight <= 0f)
                    continue;
                if (roll < itemWeight)
                    return item;
                roll -= itemWeight;
            }

            return list.LastOrDefault(x => weight(x) > 0f);
        }
    }
}
