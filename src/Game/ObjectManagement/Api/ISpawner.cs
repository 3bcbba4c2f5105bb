using Game.Agents;
using Game.Configs;
using UnityEngine;

namespace Game.ObjectManagement.Api
{
    /// <summary>
    /// Places pooled copies of prefabs; track objects also get their config.
    /// </summary>
    public interface ISpawner : ICollector
    {
        T Spawn<T>(GameObject objToSpawn, Vector3 position) where T : Component;
        GameObject Spawn(GameObject objToSpawn, Vector3 position);
        T SpawnTrackObject<T>(TrackObjectConfig trackObjCfg, Vector3 position) where T : TrackObject;
        T SpawnTrackObject<T>(TrackObjectConfig trackObjCfg, Vector3 position, Vector3 upVector) where T : TrackObject;
    }
}
