/*
 * Portal track object config; it adds nothing to the shared settings and only gives portals their
 * own asset type.
 */
using UnityEngine;

namespace Game.Configs
{
    [CreateAssetMenu(fileName = "PortalConfig", menuName = "Gameplay/Config/PortalConfig")]
    public class PortalConfig : TrackObjectConfig
    {
    }
}
