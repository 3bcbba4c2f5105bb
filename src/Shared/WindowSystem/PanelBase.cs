/*
 * A UIElement identified by a string id and managed by a PanelManager. The OnActivated and
 * OnDeactivated events are static and fire for every panel instance, so listeners must check which
 * panel raised them. The public flags control how PanelManager places and opens the panel.
 */
using UnityEngine;
using UnityEngine.Events;


namespace Shared.WindowSystem
{
    public class PanelBase : UIElement
    {
        public static UnityAction<PanelBase> OnActivated;
        public static UnityAction<PanelBase> OnDeactivated;
        
        [SerializeField]
        protected string id;
        [SerializeField]
        protected PanelManager panelManager;
        public bool setOnTopOnStart = true;
        public bool isPersistent;
        public bool startsOpen;


        public string Id { get => id; set => id = value; }

        public void Initialize()
        {
            // Falls back to the nearest PanelManager up the hierarchy; PanelManager calls this
            // from its own Awake.
            if (panelManager == null)
                panelManager = GetComponentInParent<PanelManager>();
        }
        
        protected override void OnActivate()
        {
            base.OnActivate();
            OnActivated?.Invoke(this);
        }

        protected override void OnDeactivate()
        {
            base.OnDeactivate();
            OnDeactivated?.Invoke(this);
        }

        /// <summary>
        /// Override to stop the panel from opening at startup. PanelManager checks this only for
        /// panels marked startsOpen.
        /// </summary>
        public virtual bool CanBeShown() => true;
    }
}
