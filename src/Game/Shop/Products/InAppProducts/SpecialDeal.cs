/*
 * In-app product that bundles several currency amounts and upgrades and is offered to players
 * whose level falls within its range. Execute credits every listed currency first, then tries to
 * unlock every listed upgrade id.
 */
using System.Collections.Generic;
using static Game.Utils.MinMaxRange;
using FenteRa.Api;
using FenteRa.Currencies;
using FenteRa.Shop.Data;
using Sirenix.OdinInspector;

namespace Game.Shop.Products.InAppProducts
{
    [System.Serializable]
    public class SpecialDeal : InAppProduct
    {
        public List<Currency> currencies = new List<Currency>();
        public List<string> upgradeIds = new List<string>();

        [InlineProperty]
        public MinMaxInt levelRange;

        public override void Execute()
        {
            HandleCurrencies();
            HandleItems();
        }

        private void HandleCurrencies()
        {
            foreach (var currency in currencies)
            {
                MApi.Economy.AddCurrency(currency.id, currency.amount);
            }
        }

        private void HandleItems()
        {
            foreach (var upgradeId in upgradeIds)
            {
                // The result of TryUnlock is ignored, so an id that does not unlock leaves the
                // remaining ids to be tried.
                MApi.Upgrades.TryUnlock(upgradeId);
            }
        }
    }

}
