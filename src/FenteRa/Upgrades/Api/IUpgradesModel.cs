using System.Collections.Generic;
using UnityEngine.Events;

namespace FenteRa.Upgrades.Api
{
    public interface IUpgradesModel
    {
        event UnityAction<IUpgradeConfig> OnItemUpgrade;
        event UnityAction<IUpgradeConfig> OnItemAmountChanged;
        /// <summary>
        /// The generic calls pick the concrete UpgradeConfig type the caller wants.
        /// </summary>
        T GetConfig<T>(string upgradeID) where T : UpgradeConfig;
        List<T> GetConfigs<T>() where T : UpgradeConfig;
        /// <summary>
        /// Sets the level outright, unlike TryUpgrade, which reports whether an upgrade happened.
        /// </summary>
        void ForceUpgrade(string upgradeID, int toLevel);
        int GetAmount(string upgradeID);
        void AddAmount(string upgradeID, int amount);
        bool TryUpgrade(string upgradeID);
        void Reset(string upgradeID);
        int GetLevel(string upgradeID);
        bool TryUnlock(string upgradeID);
        void Save();
    }
}
