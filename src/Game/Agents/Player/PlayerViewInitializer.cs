using System.Collections.Generic;
using UnityEngine;

namespace Game.Agents.Player
{
    /// <summary>
    /// On the root of a tier's view: moves the view's muzzle flash points to the tier's
    /// positions, in order.
    /// </summary>
    public class PlayerViewInitializer : MonoBehaviour
    {
        [SerializeField] private List<Transform> muzzleFlashes = new List<Transform>();

        public void SetMuzzleFlashPosition(List<Vector3> positions)
        {
            for (int i = 0; i < muzzleFlashes.Count && i < positions.Count; i++)
            {
                muzzleFlashes[i].localPosition = positions[i];
            }
        }
    }
}
