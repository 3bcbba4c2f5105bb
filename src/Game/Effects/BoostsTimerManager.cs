/*
 * Shows boost countdown timers grouped into categories. Each category view is created under this
 * object on first use and reactivated on later calls. Category and timer lookups go through a
 * ScriptableObject config, with names lowercased before comparison, and an unknown category yields
 * no view, so the show call is dropped. Activated boosts are shown automatically through a
 * BoostManager subscription made in Awake, using the boost type's name as the category and the
 * item's duration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Boosts;
using UnityEngine;

namespace Game.Effects
{
    public class BoostsTimerManager : MonoBehaviour
    {
        [SerializeField] private BoostsUIConfig config;
        private List<BoostTimerCategory> categoriesSpawned = new List<BoostTimerCategory>();

        public void ShowTimer(string categoryName, float duration, string timerId = "")
        {
            GenerateCategory(categoryName)?.ShowTimer(timerId, duration);
        }

        public void ShowTimer(string categoryName, Func<float> progressGetter, string timerId = "")
        {
            GenerateCategory(categoryName)?.ShowTimer(timerId, progressGetter);
        }

        public void ClearTimers(string timerCategoryName)
        {
            // Only the argument is lowercased here; stored names come from GenerateCategory, which
            // lowercases them, so a differently cased argument still matches.
            foreach (var categorySpawned in categoriesSpawned.Where(p => p.name.Equals(timerCategoryName.ToLower())))
            {
                categorySpawned.ClearTimers();
            }
        }

        public void ClearAllTimers()
        {
            foreach (var categorySpawned in categoriesSpawned)
            {
                categorySpawned.ClearTimers();
            }
        }

        private BoostTimerCategory GenerateCategory(string categoryName)
        {
            // Lowercased so that "Damage" and "damage" find the same spawned view.
            categoryName = categoryName.ToLower();
            var categorySpawned =
                categoriesSpawned.FirstOrDefault(p => p.name.Equals(categoryName));
            if (categorySpawned is null)
            {
                var data = config.TryGetCategoryData(categoryName);
                if (data is null) return null;

                categorySpawned = Instantiate(config.boostTimerCategory, transform);
                categorySpawned.Configure(config, data, categoryName);
                categoriesSpawned.Add(categorySpawned);
            }

            // Reactivated on every call, because ClearTimers and TryHide on the category
            // deactivate its object.
            categorySpawned.gameObject.SetActive(true);
            return categorySpawned;
        }

        private void Awake()
        {
            BoostManager.OnBoostActivated += BoostActivatedHandler;
        }

        private void OnDestroy()
        {
            BoostManager.OnBoostActivated -= BoostActivatedHandler;
        }

        private void BoostActivatedHandler(BoostType type, BoostItem item)
        {
            // No timer id is passed, so the empty default is used; it finds data only in
            // categories with fewer than two entries or with an entry whose id is empty.
            ShowTimer(type.ToString(), item.Duration);
        }
    }

    [Serializable]
    public class BoostTimerData
    {
        public string id;
        public Sprite image;
        public bool isText;
        /// <summary>
        /// Odin Inspector shows the text field only when isText is ticked.
        /// </summary>
        [Sirenix.OdinInspector.ShowIf("isText", true)]
        public string text;
    }

    [Serializable]
    public class BoostTimerCategoryData
    {
        public string name;
        public Sprite image;
        public BoostTimerData[] timersData;
    }

    [CreateAssetMenu(fileName = "BoostsUIConfig", menuName = "Gameplay/Config/UI/BoostsUIConfig")]
    public class BoostsUIConfig : ScriptableObject
    {
        public GameObject boostUITimer;
        public BoostTimerCategory boostTimerCategory;
        public BoostTimerCategoryData[] categoriesData;

        public BoostTimerData TryGetData(string categoryName, string id)
        {
            var category = TryGetCategoryData(categoryName);
            if (category == null) return null;

            // A category with fewer than two timer entries ignores the id and returns its first
            // entry, or null when it has none.
            if (category.timersData != null && category.timersData.Length < 2)
            {
                return category.timersData.FirstOrDefault();
            }
            
            // With two or more entries, the lowercased id must equal an entry's id exactly, so an
            // entry id containing capitals never matches.
            return category.timersData.FirstOrDefault(p => p.id.Equals(id.ToLower()));
        }

        public BoostTimerCategoryData TryGetCategoryData(string categoryName)
        {
            // Stored names are compared as written, so a category whose name has capitals in the
            // asset is never found.
            return categoriesData.FirstOrDefault(p => p.name.Equals(categoryName.ToLower()));
        }
    }
}
