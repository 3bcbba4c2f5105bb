/*
 * Editor-creatable upgrade config whose levels are MainWeaponItem entries; a tier reads the main
 * gun from its current level.
 */
using FenteRa.Upgrades.Api;
using Game.Items.Api;
using UnityEngine;

namespace Game.Items.Upgrades
{
    [CreateAssetMenu(fileName = "MainWeaponUpgradeConfig", menuName = "Items/MainWeaponUpgradeConfig")]
    public class MainWeaponUpgradeConfig : UpgradeConfig<MainWeaponItem>
    {
    }
}
