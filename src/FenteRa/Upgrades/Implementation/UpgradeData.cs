/*
 * Keeps each upgrade's saved level and amount in memory, loaded from the data service under
 * saveKey. On construction, each config id without a saved entry gets a new entry. Entry is a
 * class, so changes made through Get affect the shared list; they are stored only when Save runs.
 */
namespace FenteRa.Upgrades.Implementation
{
    using System;
    using System.Collections.Generic;
    using FenteRa.Data.Api;
    using Api;
    using JetBrains.Annotations;
    using System.Linq;
    using UnityEngine;


    [Serializable]
    public class UpgradeData
    {
        [Serializable]
        public class Entry
        {
            public string upgradeID;
            public int level;
            public int amount;
        }

        [Serializable]
        private class DataWrapper
        {
            public List<Entry> list = new List<Entry>();
        }

        private const string DEFAULT_SAVE_KEY = "upgrades_data";

        private IDataService dataService;
        private List<IUpgradeConfig> upgradeConfigs;
        private DataWrapper entries;
        private readonly string saveKey;

        public UpgradeData(IDataService dataService, List<IUpgradeConfig> upgradeConfigs, string saveKey = DEFAULT_SAVE_KEY)
        {
            this.upgradeConfigs = upgradeConfigs;
            this.dataService = dataService;
            this.saveKey = saveKey;
            
            InitializeData();
        }

        /// <summary>
        /// Linear scan that returns the first match. A missing id logs an error and returns null.
        /// </summary>
        public Entry Get(string upgradeID)
        {
            foreach (var data in entries.list)
            {
                if (data.upgradeID == upgradeID)
                    return data;
            }
            
            Debug.LogErrorFormat("Missing upgrade data with id: " + upgradeID);
            return null;
        }
            

        public void Save()
        {
            dataService.SaveData(entries, saveKey);
        }

        /// <summary>
        /// Empties only the in-memory list. Later Get calls return null, and the stored data
        /// changes only if Save runs.
        /// </summary>
        public void Clear()
        {
            entries.list.Clear();
        }

        private void InitializeData()
        {
            entries = dataService.GetData<DataWrapper>(saveKey);

            if (entries == null)
            {
                entries = new DataWrapper();
            }

            foreach (var config in upgradeConfigs)
            {
                // Saved entries keep their levels; only config ids with no entry are added.
                if (entries.list.All(x => x.upgradeID != config.UpgradeID))
                {
                    // A config that starts unlocked begins at level 0; otherwise it begins at -1,
                    // meaning locked. Amount starts at 0.
                    entries.list.Add(new Entry
                    {
                        upgradeID = config.UpgradeID,
                        level = config.StartsUnlocked ? 0 : -1,
                        amount = 0
                    });
                }
            }
        }
    }
}
