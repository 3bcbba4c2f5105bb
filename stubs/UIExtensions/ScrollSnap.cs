// Stands in for Unity UI Extensions' ScrollSnapBase and HorizontalScrollSnap: pages are the children of the ScrollRect's content; paging jumps at once (nothing scrolls) and fires the page-changed event.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    [RequireComponent(typeof(ScrollRect))]
    public partial class ScrollSnapBase : MonoBehaviour
    {
        [Serializable] public partial class SelectionPageChangedEvent : UnityEvent<int> { }

        internal int _currentPage;

        /// <summary>The page shown when the snap starts or is enabled again.</summary>
        public int StartingScreen;

        public SelectionPageChangedEvent OnSelectionPageChangedEvent = new SelectionPageChangedEvent();

        public int CurrentPage => _currentPage;

        private int ScreenCount => GetComponent<ScrollRect>().content.childCount;

        private void OnEnable() => _currentPage = StartingScreen;

        private void Start() => _currentPage = StartingScreen;

        /// <summary>Moves to an existing page other than the current one and fires OnSelectionPageChangedEvent.</summary>
        public void GoToScreen(int screenIndex)
        {
            if (screenIndex < 0 || screenIndex >= ScreenCount || screenIndex == _currentPage) return;
            _currentPage = screenIndex;
            OnSelectionPageChangedEvent.Invoke(screenIndex);
        }
    }

    public partial class HorizontalScrollSnap : ScrollSnapBase { }
}
