/*
 * Applies upgrade actions to the per-upgrade entries in UpgradeData and finds configs by id.
 * Changes are reported through the signal bus and the OnItemUpgrade and OnItemAmountChanged
 * events. Paid upgrades go through the currency model. All changes stay in memory until Save
 * writes UpgradeData.
 */
namespace FenteRa.Upgrades.Implementation
{
    using Api;
    using Signals;
    using System.Collections.Generic;
    using System.Linq;
    using Zenject;
    using UnityEngine;
    using UnityEngine.Events;
    using Currencies.Api;

    public class UpgradesModel : IUpgradesModel
    {
        private SignalBus signalBus;

        private ICurrencyModel currencyModel;
        private List<IUpgradeConfig> upgradeConfigs;
        private UpgradeData upgradeData;
        
        public event UnityAction<IUpgradeConfig> OnItemUpgrade;
        public event UnityAction<IUpgradeConfig> OnItemAmountChanged;

        public UpgradesModel(SignalBus signalBus, ICurrencyModel currencyModel, List<IUpgradeConfig> upgradeConfigs,
            UpgradeData upgradeData)
        {
            this.signalBus = signalBus;
            this.currencyModel = currencyModel;
            this.upgradeConfigs = upgradeConfigs;
            this.upgradeData = upgradeData;
        }

        /// <summary>
        /// Returns the first config with this id that is also of type T, or null when the id
        /// matches only a config of another type.
        /// </summary>
        public T GetConfig<T>(string upgradeID) where T : UpgradeConfig
        {
            foreach (var config in upgradeConfigs)
                if (config.UpgradeID == upgradeID && config is T cfg)
                    return cfg;
            return null;
        }
        public List<T> GetConfigs<T>() where T : UpgradeConfig
        {
            return upgradeConfigs
                .Where(x => x is T)
                .Cast<T>()
                .ToList();
        }

        /// <summary>
        /// Logs an error and returns null when no config has this id.
        /// </summary>
        public IUpgradeConfig GetConfig(string upgradeID)
        {
            foreach (var config in upgradeConfigs)
                if (config.UpgradeID == upgradeID) return config;
            Debug.LogErrorFormat("Missing config with id: " + upgradeID);
            return null;
        }

        public void ForceUpgrade(string upgradeID, int toLevel)
        {
            var data = upgradeData.Get(upgradeID);
            
            var config = GetConfig(upgradeID);
            
            // Example with MaxLevel 3: toLevel 7 becomes 3 and -2 becomes 0, so a forced upgrade
            // always leaves the item unlocked.
            data.level = Mathf.Clamp(toLevel, 0, config.MaxLevel);
            
            // A null price marks a level change that was not paid for.
            signalBus.Fire(new ItemUpgradedSignal(config, null));
            OnItemUpgrade?.Invoke(config);
        }

        public int GetAmount(string upgradeID)
        {
            return upgradeData.Get(upgradeID).amount;
        }

        public void AddAmount(string upgradeID, int amount)
        {
            UpgradeData.Entry data = upgradeData.Get(upgradeID);
            
            IUpgradeConfig config = GetConfig(upgradeID);
            
            // The amount is added with no bounds, so a negative value lowers it. Only the event is
            // raised here; no signal is fired.
            data.amount += amount;
            
            OnItemAmountChanged?.Invoke(config);
        }

        /// <summary>
        /// Checks the max level and requirements first, then affordability, then pays; the level
        /// rises only after the currency is removed.
        /// </summary>
        public bool TryUpgrade(string upgradeID)
        {
            UpgradeData.Entry data = upgradeData.Get(upgradeID);
            var config = GetConfig(upgradeID);
            // A locked entry at -1 passes this check, so the next item is item 0.
            if (data.level >= config.MaxLevel)
                return false;
            // GetNextUpgrade reads the level through MApi.Upgrades, not from data.
            var nextLevel = config.GetNextUpgrade();

            if (!nextLevel.CanUpgrade())
            {
                Debug.Log($"Item upgrade requirements not met, upgradeID: {upgradeID}, level: {data.level}");
                return false;
            }
            
            var price = nextLevel.upgradePrice;
            
            if (!currencyModel.IsEnough(price))
            {
                signalBus.Fire(new ItemUnaffordableSignal(upgradeID));
                return false;
            }
            
            currencyModel.TryRemoveCurrency(price.id, price.amount);
            
            // Example: level -1 becomes 0, so a paid upgrade can also unlock the item.
            data.level++;
            
            signalBus.Fire(new ItemUpgradedSignal(config, price));
            OnItemUpgrade?.Invoke(config);
            
            return true;
        }

        public void Reset(string upgradeID)
        {
            var data = upgradeData.Get(upgradeID);
            // Sets level 0 even for a locked entry, so a reset also unlocks it.
            data.level = 0;

            var config = GetConfig(upgradeID);
            
            signalBus.Fire(new ItemUpgradedSignal(config, null));
            OnItemUpgrade?.Invoke(config);
        }

        public int GetLevel(string upgradeID)
        {
            // A missing entry gives 0, after Get logs its error.
            return upgradeData.Get(upgradeID)?.level ?? 0;
        }
        
        public bool TryUnlock(string upgradeID)
        {
            UpgradeData.Entry data = upgradeData.Get(upgradeID);

            // Only a negative, locked level can be unlocked. Unlocking fires OnItemUnlockedSignal
            // but not the OnItemUpgrade event.
            if (data.level >= 0)
            {
                Debug.LogWarning($"Item {upgradeID} already unlocked");
                return false;
            }

            data.level = 0;
            
            signalBus.Fire(new OnItemUnlockedSignal(upgradeID));
            return true;
        }

        public void Save()
        {
            upgradeData.Save();
        }
    }
}
