/*
 * Editor-created config asset holding the list of currency templates.
 */
using System.Collections.Generic;
using SELNOMEX.Utils.Configs.API;
using UnityEngine;

namespace FenteRa.Currencies
{
    [CreateAssetMenu(fileName = "CurrencyConfig", menuName = "Meta/Config/Currency/CurrencyConfig")]
    public class CurrencyConfig : AbstractConfig
    {
        [SerializeField] private List<CurrencyTemplate> currencyTemplates = new List<CurrencyTemplate>();

        public List<CurrencyTemplate> GetAll()
        {
            // Returns a shallow copy, so adding or removing entries in the result leaves the
            // asset's own list unchanged.
            return new List<CurrencyTemplate>(currencyTemplates);
        }

        public void Add(CurrencyTemplate template)
        {
            currencyTemplates.Add(template);
        }
    }
}
