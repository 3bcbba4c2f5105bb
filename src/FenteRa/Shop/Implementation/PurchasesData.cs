/*
 * Keeps per-product purchase counts in memory, loaded from the data service under saveKey.
 * Initialize runs from the constructor and adds a zero-count entry for each configured product id
 * that has no saved entry. Callers change the counts on the Entry objects that Get returns, and
 * Save writes the whole wrapper back under the same key.
 */
namespace FenteRa.Shop.Implementation
{
    using System;
    using System.Collections.Generic;
    using Data;
    using FenteRa.Data.Api;
    using JetBrains.Annotations;
    using UnityEngine;
    using System.Linq;

    public class PurchasesData
    {
        [Serializable]
        public class Entry
        {
            public string productID;
            public int boughtCount;
        }

        [Serializable]
        public class DataWrapper
        {
            public List<Entry> data = new List<Entry>();
        }

        
        private const string DEFAULT_SAVE_KEY = "purchase_data";


        private List<InAppProduct> products;
        private DataWrapper entries;
        private IDataService dataService;
        private readonly string saveKey;


        public PurchasesData(List<InAppProduct> products, IDataService dataService, string saveKey = DEFAULT_SAVE_KEY)
        {
            this.products = products;
            this.dataService = dataService;
            this.saveKey = saveKey;

            Initialize();
        }


        private void Initialize()
        {
            // GetData may give null when nothing is stored yet, so an empty wrapper takes its
            // place.
            entries = dataService.GetData<DataWrapper>(saveKey);

            if (entries == null)
                entries = new DataWrapper();

            foreach (var product in products)
            {
                // Saved entries are kept as they are, even for ids no longer in the product list;
                // only missing ids get a new entry with count 0.
                if (!entries.data.Any(x => x.productID == product.id))
                {
                    entries.data.Add(new Entry
                    {
                        productID = product.id,
                    });
                }
            }
        }


        public void Save()
        {
            dataService.SaveData(entries, saveKey);
        }

        public Entry Get(string productID)
        {
            // Returns the first entry with a matching id, or null when none matches.
            return entries.data.FirstOrDefault(x => x.productID == productID);
        }
    }
}
