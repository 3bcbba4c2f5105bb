/*
 * Serializable upgrade level with its price. CanUpgrade returns true unless a subclass overrides
 * it.
 */
using System;
using FenteRa.Currencies;

namespace FenteRa.Upgrades.Api
{
    [Serializable]
    public class Item
    {
        public Currency upgradePrice;
        
        public virtual bool CanUpgrade()
        {
            return true;
        }
    }
}
