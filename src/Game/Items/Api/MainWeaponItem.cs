/*
 * One main-weapon upgrade level, holding the main gun's data, which is read-only from outside.
 */
using System;
using FenteRa.Upgrades.Api;
using Game.Environment;
using UnityEngine;

namespace Game.Items.Api
{
    [Serializable]
    public class MainWeaponItem : Item
    {
        [SerializeField] private GunData mainGunData;

        public GunData MainGunData => mainGunData;
    }
}
