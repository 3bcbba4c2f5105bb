/*
 * UpgradeConfig<TItem> holds the serialized list of level items, where level n uses list index n.
 * It reads the current level and amount from MApi.Upgrades by UpgradeID and sends upgrade actions
 * there. A level of -1 means locked. The non-generic base holds the serialized UpgradeID.
 */
namespace FenteRa.Upgrades.Api
{
    using FenteRa.Api;
    using System.Collections.Generic;
    using UnityEngine;
    using SELNOMEX.Utils.Configs.API;
    using Currencies;


    public class UpgradeConfig<TItem> : UpgradeConfig, IUpgradeConfig where TItem : Item
    {
        [SerializeField] 
        private bool startsUnlocked = true;
        [SerializeField]
        protected List<TItem> levels = new List<TItem>();

        public bool StartsUnlocked => startsUnlocked;
        /// <summary>
        /// -1 is the locked level, which UpgradeData assigns when StartsUnlocked is false.
        /// </summary>
        public bool IsUnlocked => CurrentLevel >= 0;
        public bool IsOnMaxLevel => MaxLevel == CurrentLevel;
        /// <summary>
        /// For example, three items give MaxLevel 2.
        /// </summary>
        public int MaxLevel => levels.Count - 1;
        public int CurrentLevel => MApi.Upgrades.GetLevel(UpgradeID);
        public int Amount => MApi.Upgrades.GetAmount(UpgradeID);

        public List<TItem> GetItems()
        {
            // Returns a copy, so changing the returned list leaves levels untouched; only Add
            // changes it.
            return new List<TItem>(levels);
        }

        public TItem CurrentLevelItem => GetItem(CurrentLevel);

        public TItem GetItem(int level)
        {
            // Out-of-range levels are clamped: with three items, level 5 reads item 2 and level -1
            // reads item 0.
            level = Mathf.Clamp(level, 0, levels.Count - 1); 
            return levels[level];
        }

        public List<TItem> GetAllItems()
        {
            return new List<TItem>(levels);
        }

        public Currency GetUpgradePrice()
        {
            // At max level the clamp returns the last item's price: current level 2 of max 2 asks
            // for level 3 and gets item 2. A locked upgrade, at level -1, gets item 0's price.
            return GetPrice(CurrentLevel + 1);
        }

        public Currency GetPrice(int level)
        {
            return GetItem(level)?.upgradePrice;
        }

        public Item GetNextUpgrade()
        {
            return GetItem(CurrentLevel + 1);
        }

        public bool TryUpgrade()
        {
            return MApi.Upgrades.TryUpgrade(UpgradeID);
        }

        public void ForceUpgrade(int level)
        {
            MApi.Upgrades.ForceUpgrade(UpgradeID, level);
        }
        
        public void Reset()
        {
            // Skips the reset when MApi.Upgrades is null.
            if (MApi.Upgrades != null)
                MApi.Upgrades.Reset(UpgradeID);
        }

        public void Add(TItem item)
        {
            levels.Add(item);
        }


        private void OnValidate()
        {
            // Copies UpgradeID into configId.
            configId = UpgradeID;
        }
    }
    
    
    public abstract class UpgradeConfig : AbstractConfig
    {
        [SerializeField]
        private string upgradeID;

        public virtual string UpgradeID
        {
            get => upgradeID;
            set => upgradeID = value;
        }
    }
}
