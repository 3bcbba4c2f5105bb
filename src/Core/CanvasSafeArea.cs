/*
 * In debug builds only, moves this UI element down by the top screen inset, converted to canvas
 * units and reduced by 50. In other builds the component destroys itself.
 */
using Game.Utils;
using UnityEngine;

namespace Core
{
    public class CanvasSafeArea: MonoBehaviour
    {
        private const float SHIFT_VALUE = -50f;
        
        private void Start()
        {
            if (Debug.isDebugBuild)
                Init();
            else
                Destroy(this);
        }
        
        private void Init()
        {
            var canvasRect = GetComponentInParent<Canvas>().GetComponent<RectTransform>().rect;
            var screenToCanvasRatio = canvasRect.height / Screen.height;

            // This is the inset above the safe area, in pixels. For example, 132 px on a canvas at
            // half screen scale gives 66 − 50 = 16, so y becomes −16.
            var safeAreaHeight = Screen.height - Screen.safeArea.y - Screen.safeArea.height;

            if(safeAreaHeight > 0)
                MoveBarToSafeArea(safeAreaHeight * screenToCanvasRatio + SHIFT_VALUE);
        }

        private void MoveBarToSafeArea(float safeAreaHeight)
        {
            var rect = GetComponent<RectTransform>();
            rect.anchoredPosition = rect.anchoredPosition.Modify(y: -safeAreaHeight);
        }
    }
}
