using System.Collections.Generic;
using UnityEngine;

namespace Game.ObjectManagement.Implementation.ObjectPooling
{
    /// <summary>
    /// How many copies of each prefab the pool creates before gameplay starts.
    /// </summary>
    [CreateAssetMenu(fileName = "ObjectPoolConfig", menuName = "Gameplay/Config/ObjectPoolConfig")]
    public class ObjectPoolConfig : ScriptableObject
    {
        [System.Serializable]
        public class PrewarmEntry
        {
            public GameObject prefab;
            public int count;
        }

        public List<PrewarmEntry> prewarm = new List<PrewarmEntry>();
    }
}
