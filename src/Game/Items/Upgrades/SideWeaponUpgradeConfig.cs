/*
 * Editor-creatable upgrade config whose levels are SideWeaponItem entries, referenced by each
 * tier's sideDamageItem.
 */
using FenteRa.Upgrades.Api;
using Game.Items.Api;
using UnityEngine;

namespace Game.Items.Upgrades
{
    [CreateAssetMenu(fileName = "SideWeaponUpgradeConfig", menuName = "Items/SideWeaponUpgradeConfig")]
    public class SideWeaponUpgradeConfig : UpgradeConfig<SideWeaponItem>
    {
    }
}
