using System;
using Game.Configs;

namespace Game.Environment
{
    /// <summary>
    /// An obstacle that an agent keeps spawning, and the seconds between two spawns.
    /// </summary>
    [Serializable]
    public class ObstacleSpawnData
    {
        public ObstacleConfig obstacle;
        public float interval;
    }
}
