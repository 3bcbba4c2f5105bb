using System;
using UnityEngine;

namespace Game.Utils
{
    public static class GameObjectExtensions
    {
        /// <summary>
        /// The object's component of T, added first when it has none.
        /// </summary>
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            var component = gameObject.GetComponent<T>();
            return component != null ? component : gameObject.AddComponent<T>();
        }

        /// <summary>
        /// The same for a concrete type chosen at runtime, returned as its base T.
        /// </summary>
        public static T GetOrAddComponent<T>(this GameObject gameObject, Type type) where T : Component
        {
            var component = gameObject.GetComponent(type);
            return (T) (component != null ? component : gameObject.AddComponent(type));
        }
    }
}
