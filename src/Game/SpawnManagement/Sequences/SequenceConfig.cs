using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.SpawnManagement.Sequences
{
    /// <summary>
    /// The sequences of a spawn set and the chance that a spawn slot starts one instead of a
    /// single object.
    /// </summary>
    [Serializable]
    public class SequenceConfig
    {
        [Range(0, 1)]
        public float chance;
        public List<Sequence> items = new List<Sequence>();
    }
}
