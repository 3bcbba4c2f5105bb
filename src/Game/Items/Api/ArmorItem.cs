/*
 * One armor upgrade level, with an armor multiplier that defaults to 1.
 */
using System;
using FenteRa.Upgrades.Api;

namespace Game.Items.Api
{
    [Serializable]
    public class ArmorItem : Item
    {
        public float armorMultiplier = 1f;
    }
}
