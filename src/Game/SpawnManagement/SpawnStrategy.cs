using System;
using System.Collections.Generic;
using System.Linq;
using Core.Application;
using Core.Extensions;
using Game.Agents;
using Game.Configs;
using Game.Core;
using Game.Core.Commands;
using Game.SpawnManagement.Sequences;
using Game.Track;
using Game.Utils.Commands;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Game.SpawnManagement
{
    /// <summary>
    /// Spawns the run by distance travelled. Each slot, a gap from the spawn set's curve apart,
    /// brings the portal when the level set can change, else a sequence or one weighted object in
    /// a random lane. At the world's finish points regular spawning stops and the boss comes after
    /// the boss spawn distance.
    /// </summary>
    public class SpawnStrategy : MonoBehaviour
    {
        [SerializeField] private SimpleSpawnSet spawnSet;
        [SerializeField] private BossSpawnConfig bossSpawnConfig;
        [SerializeField] private TrackConfig trackConfig;

        /// <summary>
        /// Pending sequence steps with the distance each one spawns at.
        /// </summary>
        private readonly Queue<(float distance, Sequence.Step step)> queue = new Queue<(float distance, Sequence.Step step)>();
        private float nextSpawnDistance;
        private bool finishReached;

        public event Action OnBossSpawned;
        public bool IsBossSpawn { get; private set; }
        public bool IsSpawningEnabled { get; set; } = true;

        private int MiddleLane => trackConfig.numberOfLanes / 2;

        private void Update()
        {
            if (!IsSpawningEnabled || IsBossSpawn)
            {
                return;
            }

            float distance = GameplayCore.Session.Distance;
            while (queue.Count > 0 && queue.Peek().distance <= distance)
            {
                var step = queue.Dequeue().step;
                Spawn(step.config, step.lane);
            }

            if (distance < nextSpawnDistance)
            {
                return;
            }

            if (finishReached)
            {
                SpawnBoss();
                return;
            }

            int score = GameplayCore.ScoreManager.TotalScore;
            if (score >= App.Worlds.CurrentWorld.FinishPoints)
            {
                // Regular spawning stops here, so the boss arrives on a clearing track.
                finishReached = true;
                nextSpawnDistance = distance + bossSpawnConfig.spawnDistance;
                return;
            }

            nextSpawnDistance = distance + spawnSet.spawnDistanceCurve.Evaluate(distance) + spawnSet.spawnDistanceOffset;

            if (GameplayCore.LevelColorSetController.CanChangeSet)
            {
                Spawn(GameplayCore.LevelColorSetController.NextPortalData.portal, MiddleLane);
            }
            else if (Random.value < spawnSet.sequences.chance)
            {
                StartSequence(distance);
            }
            else
            {
                var cfg = spawnSet.objects.Where(o => o.minSpawnScore <= score).ToList().PickWeighted(o => o.spawnWeight);
                if (cfg != null)
                {
                    Spawn(cfg);
                }
            }
        }

        private void StartSequence(float distance)
        {
            var sequence = spawnSet.sequences.items[Random.Range(0, spawnSet.sequences.items.Count)];
            foreach (var step in sequence.steps.OrderBy(s => s.distance))
            {
                queue.Enqueue((distance + step.distance, step));
            }

            // The next slot counts from the sequence's last step.
            nextSpawnDistance += sequence.steps.Max(s => s.distance);
            CommandManager.Fire(new OnSequenceSpawnedCommand(sequence));
        }

        private void SpawnBoss()
        {
            Spawn(App.Worlds.CurrentWorld.Boss, MiddleLane);
            IsBossSpawn = true;
            OnBossSpawned?.Invoke();
        }

        public void SpawnEndingPortal()
        {
            Spawn(spawnSet.endingPortal, MiddleLane);
        }

        public void ClearQueue()
        {
            queue.Clear();
        }

        /// <summary>
        /// Spawns at the top of the lane, a random one if none is given. Setting the lane raises an
        /// obstacle's lane warnings.
        /// </summary>
        public void Spawn(TrackObjectConfig cfg, int lane = -1)
        {
            if (lane < 0)
            {
                lane = Random.Range(0, trackConfig.numberOfLanes);
            }

            var position = new Vector3(GameplayCore.Track.GetLanePosition(lane), trackConfig.spawnPosition.y);
            GameplayCore.Spawner.SpawnTrackObject<TrackObject>(cfg, position).LaneId = lane;
        }
    }
}
