/*
 * Deactivates the UIElement on this object when the Button is clicked. If either reference is left
 * unset in the Inspector, it falls back to the component on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Shared.WindowSystem.Helpers
{
    [RequireComponent(typeof(UIElement))]
    public class BackgroundClickDeactivator : MonoBehaviour
    {
        [SerializeField]
        private Button button;
        [SerializeField]
        private UIElement uiElement;

        private void Awake()
        {
            if (button == null) button = GetComponent<Button>();
            if (uiElement == null) uiElement = GetComponent<UIElement>();
            // Without a Button nothing is wired. The listener added here is removed again in
            // OnDestroy.
            if (button != null) button.onClick.AddListener(DeactivateOnClick);
        }

        private void OnDestroy()
        {
            if (button != null) button.onClick.RemoveListener(DeactivateOnClick);
        }

        private void DeactivateOnClick()
        {
            uiElement.Deactivate();
        }
    }
}
