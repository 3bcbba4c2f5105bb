/*
 * Player guns are built from the current upgrade tier and fired every frame while the screen is
 * pressed. The main gun is always built, and the left and right guns only when the side upgrade is
 * unlocked. The damage boost adds one projectile per burst and sets the damage modifier while it
 * lasts, and the portal boost turns shooting off until it ends.
 */
using Core.Application;
using Game.Agents;
using Game.Boosts;
using Game.Core;
using Game.Input.Api;
using Game.Items.Upgrades;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Environment.ShootingManagement
{
    public class PlayerWeaponsSystem : WeaponsSystem
    {
        public override Team TeamId => Team.Friend;

        public override bool IsShootingEnabled
        {
            // Shooting needs both the flag and a pressed touch; the setter changes only the flag.
            get => isShootingEnabled && touchInput.State.Equals(TouchState.Pressed);
            set => isShootingEnabled = value;
        }

        private ITouchInput touchInput;
        private bool isShootingEnabled = true;

        private void Awake()
        {
            touchInput = GameplayCore.PlayerInput;
            InitWeaponSystem();
        }

        private void OnEnable()
        {
            BoostManager.OnBoostActivated += OnBoostActivated;
            BoostManager.OnBoostDeactivated += OnBoostDeactivated;
        }

        private void InitWeaponSystem()
        {
            var gunsData = new List<GunData>();
            var sideWeaponsUpgradeConfig = App.TierUpgrade.CurrentLevelItem.sideDamageItem;
            var mainWeaponUpgradeConfig = App.TierUpgrade.CurrentLevelItem.damageItem;

            gunsData.Add(mainWeaponUpgradeConfig.CurrentLevelItem.MainGunData);

            if (sideWeaponsUpgradeConfig.IsUnlocked)
            {
                gunsData.Add(sideWeaponsUpgradeConfig.CurrentLevelItem.LeftGunData);
                gunsData.Add(sideWeaponsUpgradeConfig.CurrentLevelItem.RightGunData);
            }

            PrepareGunsBasedOnData(gunsData.ToArray());
        }

        private void Update()
        {
            // FireAll checks IsShootingEnabled, and each gun's cooldown decides whether a given
            // frame actually fires.
            FireAll();
        }

        private void OnBoostActivated(BoostType boostType, BoostItem boostItem)
        {
            if (boostType == BoostType.Damage)
            {
                AddBursts(1);
                // boostItem.Value becomes the multiplier on the curve-based damage; deactivation
                // restores it to 1.
                ModifyGunsDamage(boostItem.Value);
            }
            else if (boostType == BoostType.Portal)
                isShootingEnabled = false;
        }

        private void OnBoostDeactivated(BoostType boostType, BoostItem boostItem)
        {
            if (boostType == BoostType.Damage)
            {
                ResetBursts();
                ModifyGunsDamage(1f);
            }
            else if (boostType == BoostType.Portal)
                isShootingEnabled = true;
        }

        private void OnDisable()
        {
            BoostManager.OnBoostActivated -= OnBoostActivated;
            BoostManager.OnBoostDeactivated -= OnBoostDeactivated;
        }
    }
}
