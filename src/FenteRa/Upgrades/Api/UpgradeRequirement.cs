/*
 * Serializable pair that names another upgrade and the level it must have reached.
 */
using System;

namespace FenteRa.Upgrades.Api
{
    public class UpgradeRequirement
    {
        [Serializable]
        public class OtherUpgradeOnLevel
        {
            public string upgradeID;
            public int requiredLevel;
        }
    }
}
