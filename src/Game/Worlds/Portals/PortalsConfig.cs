using System.Collections.Generic;
using UnityEngine;

namespace Game.Worlds.Portals
{
    /// <summary>
    /// A world's level sets in order, the first one is where the run starts.
    /// </summary>
    [CreateAssetMenu(fileName = "PortalsConfig", menuName = "Gameplay/Config/PortalsConfig")]
    public class PortalsConfig : ScriptableObject
    {
        [SerializeField] private Material portalMaterial;
        [SerializeField] private List<PortalData> portals = new List<PortalData>();

        public Material PortalMaterial => portalMaterial;
        public int PortalsCount => portals.Count;

        public PortalData GetPortalData(int index) => portals[index];

        /// <summary>
        /// Portals are spread evenly over the world: with four sets, the one into the second set
        /// shows at a quarter of the finish points.
        /// </summary>
        public float GetPercentageFactorToShowPortal(int index) => (float) index / PortalsCount;
    }
}
