using FenteRa.Upgrades.Api;
using UnityEngine;

namespace Game.Worlds
{
    /// <summary>
    /// The worlds in order; the upgrade level is the index of the world being played.
    /// </summary>
    [CreateAssetMenu(fileName = "WorldsConfig", menuName = "Game/Configs/Worlds Config")]
    public class WorldsConfig : UpgradeConfig<WorldItem>
    {
    }
}
