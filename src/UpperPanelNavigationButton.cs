/*
 * Moves a horizontal scroll snap to a fixed page when the Button on the same GameObject is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class UpperPanelNavigationButton : MonoBehaviour
{
    [SerializeField]          private int                  scrollSnapIndexToGo;
    [SerializeField] private HorizontalScrollSnap scrollSnap;

    private Button button;

    private void Awake()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnButtonClickedHandler);
    }

    private void OnDestroy()
    {
        button.onClick.RemoveListener(OnButtonClickedHandler);
    }

    private void OnButtonClickedHandler()
    {
        // A click while already on the target page does nothing, so GoToScreen is never called for
        // the current page.
        if (scrollSnap.CurrentPage != scrollSnapIndexToGo)
        {
            scrollSnap.GoToScreen(scrollSnapIndexToGo);
        }
    }
}
