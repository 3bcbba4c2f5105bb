/*
 * Editor-creatable upgrade config whose levels are ArmorItem entries, referenced by each tier's
 * armorItem.
 */
using FenteRa.Upgrades.Api;
using Game.Items.Api;
using UnityEngine;

namespace Game.Items.Upgrades
{
    [CreateAssetMenu(fileName = "ArmorUpgradeConfig", menuName = "Items/ArmorUpgradeConfig")]
    public class ArmorUpgradeConfig : UpgradeConfig<ArmorItem>
    {
    }
}
