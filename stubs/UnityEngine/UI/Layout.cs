// Stands in for UnityEngine.UI ScrollRect, layout groups and LayoutRebuilder: components that hold settings; nothing is laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public partial class ScrollRect : UIBehaviour
    {
        public RectTransform content;
    }

    public abstract partial class LayoutGroup : UIBehaviour { }

    public abstract partial class HorizontalOrVerticalLayoutGroup : LayoutGroup { }

    public partial class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public static partial class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
