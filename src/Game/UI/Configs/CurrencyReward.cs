/*
 * Serializable wrapper whose list property returns a new list on every read, so callers cannot
 * change the stored list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenteRa.Currencies;
using UnityEngine;

namespace Game.UI.Configs
{
    [Serializable]
    public struct CurrencyReward
    {
        [SerializeField] private List<Currency> currencyRewardList;

        public List<Currency> CurrencyRewardList => currencyRewardList.ToList();
    }
}
