using UnityEngine;

namespace SELNOMEX.Utils.Attributes
{
    /// <summary>
    /// Shows a string field as a warning box of the given height in the inspector.
    /// </summary>
    public class WarningAttribute : PropertyAttribute
    {
        public readonly float Height;

        public WarningAttribute(float height)
        {
            Height = height;
        }
    }
}
