/*
 * One side-weapon upgrade level, holding separate gun data for the left and right guns, exposed
 * read-only through properties.
 */
using System;
using FenteRa.Upgrades.Api;
using Game.Environment;
using UnityEngine;

namespace Game.Items.Api
{
    [Serializable]
    public class SideWeaponItem : Item
    {
        [SerializeField] private GunData leftGunData;
        [SerializeField] private GunData rightGunData;

        public GunData LeftGunData => leftGunData;
        public GunData RightGunData => rightGunData;
    }
}
