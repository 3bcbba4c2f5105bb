/*
 * A view that shows and hides by switching its own GameObject on and off, raising the matching
 * event at once.
 */
using UnityEngine;

namespace Shared.WindowSystem.Views
{
    public class GameObjectView : View
    {
        public override void Show()
        {
            gameObject.SetActive(true);
            OnShown?.Invoke();
        }

        public override void Hide()
        {
            gameObject.SetActive(false);
            OnHidden?.Invoke();
        }
    }
}
