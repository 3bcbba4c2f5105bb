using System;
using System.Collections.Generic;
using Game.Configs;

namespace Game.SpawnManagement.Sequences
{
    /// <summary>
    /// A fixed pattern of objects: each step spawns its object in its lane once the run has gone
    /// the step's distance past the start of the sequence.
    /// </summary>
    [Serializable]
    public class Sequence
    {
        public bool hasInfoLabel;
        /// <summary>
        /// Id of the info text shown when the sequence starts.
        /// </summary>
        public string infoType;
        public List<Step> steps = new List<Step>();

        [Serializable]
        public class Step
        {
            public TrackObjectConfig config;
            public int lane;
            public float distance;
        }
    }
}
