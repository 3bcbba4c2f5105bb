using UnityEngine;

namespace HUB.Scripts.UI
{
    /// <summary>
    /// A tier's icon with the anchored position and size it is shown at.
    /// </summary>
    [System.Serializable]
    public class TierIconPreset
    {
        public Sprite icon;
        public Vector2 positioning;
        public Vector2 size;
    }
}
