using UnityEngine;

namespace SELNOMEX.Utils.Attributes
{
    /// <summary>
    /// Shows a field greyed out in the inspector.
    /// </summary>
    public class ReadOnlyAttribute : PropertyAttribute
    {
    }
}
