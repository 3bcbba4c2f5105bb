/*
 * Abstract base for how a UI element appears. Subclasses implement Show and Hide and raise OnShown
 * and OnHidden. Enable picks one of the two from a flag, and a pointer press on the element raises
 * OnTapped.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Shared.WindowSystem.Views
{
    public abstract class View : MonoBehaviour, IPointerDownHandler
    {
        public UnityAction OnShown;
        public UnityAction OnHidden;
        public UnityAction OnTapped;

        public abstract void Show();
        public abstract void Hide();

        public void Enable(bool isEnabled)
        {
            if(isEnabled)
            {
                Show();
            }else
            {
                Hide();
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            OnTapped?.Invoke();
        }
    }
}
