/*
 * Creatable asset holding a single spawn distance value, five units by default.
 */
using UnityEngine;

namespace Game.SpawnManagement
{
    [CreateAssetMenu(fileName = "BossSpawnConfig", menuName = "Gameplay/Spawn/BossSpawnConfig")]
    public class BossSpawnConfig : ScriptableObject
    {
        public float spawnDistance = 5f;
    }
}
