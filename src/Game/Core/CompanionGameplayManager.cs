using System;
using System.Collections.Generic;
using System.Linq;
using FenteRa.Api;
using Game.Agents;
using Game.Boosts;
using Game.Companions.Config;
using Game.Configs;
using UnityEngine;

namespace Game.Core
{
    /// <summary>
    /// Companions picked up in a run: each flies at a free place beside the player for the
    /// Companion boost's duration, shown on the companion timers, and leaves then, when the player
    /// is gone or when a portal clears them.
    /// </summary>
    public class CompanionGameplayManager : MonoBehaviour
    {
        /// <summary>
        /// The agent of each companion; its config id is the companion's upgrade id.
        /// </summary>
        [SerializeField] private List<AgentConfig> companionAgents = new List<AgentConfig>();
        /// <summary>
        /// Offsets from the player, one for each companion flying at once.
        /// </summary>
        [SerializeField] private Vector3[] places;

        private TrackObject[] flying;
        private float[] leaveTimes;

        private void Awake()
        {
            flying = new TrackObject[places.Length];
            leaveTimes = new float[places.Length];
        }

        /// <summary>
        /// Does nothing while every place is taken or there is no player.
        /// </summary>
        public void SpawnCompanion(CompanionItemConfig companion)
        {
            var player = GameplayCore.ObjectManager.PlayerAgent;
            int place = Array.IndexOf(flying, null);
            if (player == null || place < 0)
            {
                return;
            }

            var agent = companionAgents.First(a => a.ConfigId == companion.UpgradeID);
            var time = MApi.Upgrades.GetConfig<BoostUpgradeConfig>(BoostType.Companion.ToString()).CurrentLevelItem.Duration;
            flying[place] = GameplayCore.Spawner.SpawnTrackObject<TrackObject>(agent, player.transform.position + places[place]);
            leaveTimes[place] = Time.time + time;
            GameplayCore.BoostTimers.ShowTimer(BoostType.Companion.ToString(), time, companion.UpgradeID);
        }

        public void ClearCompanions()
        {
            for (int i = 0; i < flying.Length; i++)
            {
                Dismiss(i);
            }
        }

        private void LateUpdate()
        {
            var player = GameplayCore.ObjectManager.PlayerAgent;
            for (int i = 0; i < flying.Length; i++)
            {
                if (flying[i] == null)
                {
                    continue;
                }

                if (player == null || Time.time >= leaveTimes[i] || !flying[i].gameObject.activeSelf)
                {
                    Dismiss(i);
                }
                else
                {
                    flying[i].transform.position = player.transform.position + places[i];
                }
            }
        }

        private void Dismiss(int place)
        {
            if (flying[place] != null && flying[place].gameObject.activeSelf)
            {
                GameplayCore.Spawner.Despawn(flying[place].gameObject);
            }

            flying[place] = null;
        }
    }
}
