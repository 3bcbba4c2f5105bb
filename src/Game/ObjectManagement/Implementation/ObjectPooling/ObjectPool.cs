using System.Collections.Generic;
using UnityEngine;

namespace Game.ObjectManagement.Implementation.ObjectPooling
{
    /// <summary>
    /// One stack of inactive copies per prefab. Spawn hands out an active copy, Despawn
    /// deactivates it and keeps it for the next Spawn of the same prefab.
    /// </summary>
    public class ObjectPool
    {
        private readonly ObjectPoolConfig config;
        private readonly Dictionary<GameObject, Stack<GameObject>> freeByPrefab = new Dictionary<GameObject, Stack<GameObject>>();
        private readonly Dictionary<GameObject, GameObject> prefabByInstance = new Dictionary<GameObject, GameObject>();

        public ObjectPool(ObjectPoolConfig config)
        {
            this.config = config;
        }

        public void Prewarm()
        {
            if (config == null) return;

            foreach (var entry in config.prewarm)
            {
                for (int i = 0; i < entry.count; i++)
                {
                    Despawn(Create(entry.prefab, false));
                }
            }
        }

        /// <summary>
        /// T is GameObject or a component on the copy's root.
        /// </summary>
        public T Spawn<T>(GameObject prefab, bool worldPositionStays) where T : Object
        {
            var free = FreeOf(prefab);
            var instance = free.Count > 0 ? free.Pop() : Create(prefab, worldPositionStays);
            instance.SetActive(true);
            return typeof(T) == typeof(GameObject) ? instance as T : instance.GetComponent<T>();
        }

        /// <summary>
        /// An object the pool did not create is only deactivated. A second despawn of the same
        /// copy is ignored, so it is never handed out twice.
        /// </summary>
        public void Despawn(GameObject instance)
        {
            instance.SetActive(false);
            if (prefabByInstance.TryGetValue(instance, out var prefab) && !FreeOf(prefab).Contains(instance))
            {
                FreeOf(prefab).Push(instance);
            }
        }

        private GameObject Create(GameObject prefab, bool worldPositionStays)
        {
            var instance = Object.Instantiate(prefab, null, worldPositionStays);
            prefabByInstance[instance] = prefab;
            return instance;
        }

        private Stack<GameObject> FreeOf(GameObject prefab)
        {
            if (!freeByPrefab.TryGetValue(prefab, out var free))
            {
                freeByPrefab[prefab] = free = new Stack<GameObject>();
            }

            return free;
        }
    }
}
