using System;
using System.Collections.Generic;
using FenteRa.Api;
using FenteRa.Upgrades.Api;
using Game.Animations;
using Game.Environment;
using Game.Items.Upgrades;
using HUB.Scripts.UI;
using UnityEngine;

namespace Game.Items.Api
{
    /// <summary>
    /// One tier (gun) as bought: its view, multipliers and the upgrade configs of its parts.
    /// </summary>
    [Serializable]
    public class TierItem : Item
    {
        public GameObject prefab;
        public AnimationData gunAnimation;
        public List<Vector3> muzzleFlashPositions = new List<Vector3>();
        public TierIconPreset iconPreset;
        public float scoreMultiplier = 1f;
        public float softCurrencyMultiplier = 1f;
        public int levelToUpgrade;
        public MainWeaponUpgradeConfig damageItem;
        public SideWeaponUpgradeConfig sideDamageItem;
        public ArmorUpgradeConfig armorItem;

        public GunData GetMainGunData() => damageItem.CurrentLevelItem.MainGunData;

        /// <summary>
        /// The tier can be bought once the player has reached levelToUpgrade.
        /// </summary>
        public override bool CanUpgrade() => MApi.Leveling.GetCurrentLevel() >= levelToUpgrade;
    }
}
