using UnityEngine;
using UnityEngine.UI;

namespace Game.Utils
{
    /// <summary>
    /// Lifts a UI object above its canvas by giving it a canvas of its own with an overridden
    /// sorting order; the raycaster keeps it clickable there.
    /// </summary>
    public class CanvasSorter : MonoBehaviour
    {
        private Canvas canvas;

        public void SetSortingOrder(int order)
        {
            canvas = gameObject.GetOrAddComponent<Canvas>();
            gameObject.GetOrAddComponent<GraphicRaycaster>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
        }

        /// <summary>
        /// Puts the object back in its parent canvas's order.
        /// </summary>
        public void Clear()
        {
            if (canvas != null)
                canvas.overrideSorting = false;
        }
    }
}
