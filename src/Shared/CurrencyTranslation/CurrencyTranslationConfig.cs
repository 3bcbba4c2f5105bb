using System;
using System.Collections.Generic;
using System.Linq;
using SELNOMEX.Utils.Configs.API;
using UnityEngine;

namespace Shared.CurrencyTranslation
{
    /// <summary>
    /// Names the meta currency id behind each game currency type.
    /// </summary>
    [CreateAssetMenu(fileName = "CurrencyTranslationConfig", menuName = "Hub/Config/CurrencyTranslationConfig")]
    public class CurrencyTranslationConfig : AbstractConfig
    {
        [Serializable]
        public class Entry
        {
            public CurrencyType type;
            public string id;
        }

        [SerializeField] private List<Entry> currencies = new List<Entry>();

        /// <summary>
        /// Both lookups throw for a type or id that is not listed.
        /// </summary>
        public string GetId(CurrencyType type) => currencies.First(x => x.type == type).id;

        public CurrencyType GetCurrencyType(string id) => currencies.First(x => x.id == id).type;
    }
}
