/*
 * Base class for showable UI pieces. Activate and Deactivate first call the View component on the
 * same object, then the subclass hook, then the public event. Subclasses override the empty Awake,
 * OnDestroy and hook methods.
 */
using UnityEngine;

namespace Shared.WindowSystem
{
    public class UIElement : MonoBehaviour
    {
        public UnityEngine.Events.UnityAction OnActivated;
        public UnityEngine.Events.UnityAction OnDeactivated;
        private Views.View view;
        /// <summary>
        /// Cached on first use. If there is no View component, Activate and Deactivate throw.
        /// </summary>
        protected Views.View View => view == null ? view = GetComponent<Views.View>() : view;

        public void Activate()
        {
            View.Show();
            OnActivate();
            OnActivated?.Invoke();
        }

        public void Deactivate()
        {
            View.Hide();
            OnDeactivate();
            OnDeactivated?.Invoke();
        }

        protected virtual void Awake()
        {
            
        }
        
        protected virtual void OnDestroy()
        {
            
        }

        protected virtual void OnActivate()
        {
            
        }
        
        protected virtual void OnDeactivate()
        {
            
        }
    }
}
