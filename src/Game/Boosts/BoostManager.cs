/*
 * Tracks active boosts and their remaining time. Activate stores the current level item of the
 * boost's upgrade and resets its timer. Update counts the timers down and deactivates expired
 * boosts after its loop. Each activation and deactivation plays a sound and raises a static event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Application;
using FenteRa.Api;
using UnityEngine;

namespace Game.Boosts
{
    public class BoostManager : MonoBehaviour
    {
        public static event Action<BoostType, BoostItem> OnBoostActivated;
        public static event Action<BoostType, BoostItem> OnBoostDeactivated;

        private readonly Dictionary<BoostType, BoostItem> activeBoosts = new Dictionary<BoostType, BoostItem>();
        private readonly Dictionary<BoostType, float> boostTimers = new Dictionary<BoostType, float>();
        private readonly List<BoostType> toRemoveTypes = new List<BoostType>();

        private BoostsConfig config;

        private void Awake()
        {
            config = MApi.Utils.GetConfig<BoostsConfig>();
        }

        public void Activate(BoostType type)
        {
            // Get returns null for a type with no matching upgrade, so the type must be listed in
            // BoostsConfig.
            var upgrade = config.Get(type);
            App.Sound.PlaySound(upgrade.BoostActivateSound);

            var boost = upgrade.CurrentLevelItem;

            // Activating a running boost keeps the stored item but restarts the timer at the
            // current item's duration; for example, a 10 s boost with 3 s left goes back to 10 s.
            if (!IsActive(type))
            {
                activeBoosts[type] = boost;
            }

            boostTimers[type] = boost.Duration;

            OnBoostActivated?.Invoke(type, boost);
        }

        public void Deactivate(BoostType type)
        {
            // This indexer throws KeyNotFoundException for an inactive type; DeactivateAll passes
            // only active keys.
            var boost = activeBoosts[type];
            var upgrade = config.Get(type);
            App.Sound.PlaySound(upgrade.BoostDeactivateSound);

            activeBoosts.Remove(type);
            boostTimers.Remove(type);

            OnBoostDeactivated?.Invoke(type, boost);
        }

        public void DeactivateAll()
        {
            // Keys are copied to a list because Deactivate removes entries during the loop.
            foreach (var boostType in activeBoosts.Keys.ToList())
            {
                Deactivate(boostType);
            }
        }

        public BoostItem GetBoost(BoostType type)
        {
            activeBoosts.TryGetValue(type, out var boost);
            return boost;
        }

        public bool IsActive(BoostType type) => activeBoosts.ContainsKey(type);

        public float GetValue(BoostType type)
        {
            return activeBoosts.TryGetValue(type, out var boost) ? boost.Value : 1;
        }

        public float GetTimeLeft(BoostType type)
        {
            return boostTimers.TryGetValue(type, out var timer) ? timer : 0;
        }

        private void Update()
        {
            if (activeBoosts.Count == 0) return;

            // Expired types are collected and deactivated in ClearOld after the loop, because
            // removing from activeBoosts while enumerating it would throw.
            foreach (var boosts in activeBoosts)
            {
                var type = boosts.Key;
                boostTimers[type] -= Time.deltaTime;

                if (boostTimers[type] <= 0)
                {
                    toRemoveTypes.Add(type);
                }
            }
            
            ClearOld();
        }

        private void ClearOld()
        {
            for (int i = 0; i < toRemoveTypes.Count; i++)
            {
                var type = toRemoveTypes[i];
                Deactivate(type);
            }

            toRemoveTypes.Clear();
        }
    }
}
