using System.Collections;
using Game.Core;
using UnityEngine;

namespace Game.Environment
{
    /// <summary>
    /// Spawns each configured obstacle in a random lane at its interval while its object, the boss,
    /// is active.
    /// </summary>
    public class ObstacleSpawner : MonoBehaviour
    {
        public void SetConfig(ObstacleSpawnData[] obstacleSpawns)
        {
            foreach (var data in obstacleSpawns)
            {
                StartCoroutine(SpawnRepeatedly(data));
            }
        }

        private IEnumerator SpawnRepeatedly(ObstacleSpawnData data)
        {
            while (true)
            {
                yield return new WaitForSeconds(data.interval);
                GameplayCore.SpawnStrategy.Spawn(data.obstacle);
            }
        }
    }
}
