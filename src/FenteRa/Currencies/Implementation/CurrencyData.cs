namespace FenteRa.Currencies.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using FenteRa.Data.Api;
    using UnityEngine;

    /// <summary>
    /// Saved amount per currency id, kept under one key; currencies new in the config start with
    /// their template amount.
    /// </summary>
    public class CurrencyData
    {
        [Serializable]
        private class DataWrapper
        {
            public List<Currency> list = new List<Currency>();
        }

        private const string DEFAULT_SAVE_KEY = "currency_data";

        private readonly IDataService dataService;
        private readonly string saveKey;
        private readonly DataWrapper entries;

        public CurrencyData(IDataService dataService, CurrencyConfig currencyConfig, string saveKey = DEFAULT_SAVE_KEY)
        {
            this.dataService = dataService;
            this.saveKey = saveKey;

            entries = dataService.GetData<DataWrapper>(saveKey) ?? new DataWrapper();

            foreach (var template in currencyConfig.GetAll())
            {
                if (entries.list.All(x => x.id != template.id))
                    entries.list.Add(new Currency(template.id, template.amount));
            }
        }

        /// <summary>
        /// Returns null and logs an error for ids that are not configured.
        /// </summary>
        public Currency Get(string id)
        {
            var currency = entries.list.FirstOrDefault(x => x.id == id);
            if (currency == null)
                Debug.LogError("Missing currency data with id: " + id);
            return currency;
        }

        public void Save()
        {
            dataService.SaveData(entries, saveKey);
        }
    }
}
