/*
 * Places pooled objects into the scene and hands them back to the pool, so one component serves as
 * both spawner and collector. The pool is built from the serialized config the first time the Pool
 * property is read, then prewarmed in Awake. Each spawn takes an instance from the pool, sets its
 * world position, and can also set its up direction. Track-object spawns do the same and then pass
 * their config to the new instance.
 */
using Game.ObjectManagement.Api;
using Game.ObjectManagement.Implementation.ObjectPooling;
using Game.Agents;
using Game.Configs;
using UnityEngine;

namespace Game.ObjectManagement.Implementation.Spawning
{
    public class BasicSpawner : MonoBehaviour, ISpawner, ICollector
    {
        [SerializeField] private ObjectPoolConfig objectPoolConfig;
        /// <summary>
        /// Only the Pool property fills this field, so every caller shares one pool, even a caller
        /// that runs before Awake.
        /// </summary>
        private ObjectPool pool;

        public ObjectPool Pool
        {
            get
            {
                if (pool == null)
                {
                    pool = new ObjectPool(objectPoolConfig);
                }

                return pool;
            }
        }

        private void Awake()
        {
            // Goes through the property, so the pool is created here if nothing has read it yet.
            Pool.Prewarm();
        }

        public T Spawn<T>(GameObject objToSpawn, Vector3 position) where T : Component
        {
            var spawned = Pool.Spawn<T>(objToSpawn, false);
            spawned.transform.position = position;
            return spawned;
        }

        public T Spawn<T>(GameObject objToSpawn, Vector3 position, Vector3 upVector) where T : Component
        {
            // This reuses the position-only overload, so the up direction is set after the object
            // is already placed.
            var spawned = Spawn<T>(objToSpawn, position);
            spawned.transform.up = upVector;
            return spawned;
        }

        public GameObject Spawn(GameObject objToSpawn, Vector3 position)
        {
            var spawned = Pool.Spawn<GameObject>(objToSpawn, false);
            spawned.transform.position = position;
            return spawned;
        }

        public GameObject Spawn(GameObject objToSpawn, Vector3 position, Vector3 upVector)
        {
            // This is the same pattern as the generic overload: first position, then orientation.
            var spawned = Spawn(objToSpawn, position);
            spawned.transform.up = upVector;
            return spawned;
        }

        public T SpawnTrackObject<T>(TrackObjectConfig trackObjCfg, Vector3 position) where T: TrackObject
        {
            // A config without a prefab is logged and returns null, so callers of this overload
            // must handle a null result.
            if (trackObjCfg.prefab == null)
            {
                Debug.LogError($"There is no prefab in TracjObjectConfig with name: {trackObjCfg.name}");
                return default;
            }
            
            var spawned = Spawn<T>(trackObjCfg.prefab, position);
            // The config is applied after positioning, so SetConfig sees the object at its spawn
            // point.
            spawned.SetConfig(trackObjCfg);
            return spawned;
        }
        public T SpawnTrackObject<T>(TrackObjectConfig trackObjCfg, Vector3 position, Vector3 upVector) where T: TrackObject
        {
            var spawned = Spawn<T>(trackObjCfg.prefab, position, upVector);
            spawned.SetConfig(trackObjCfg);
            return spawned;
        }
            
        public void Despawn(GameObject objToCollect)
        {
            Pool.Despawn(objToCollect);
        }
    }
}
