/*
 * Opens and closes child PanelBase panels by id. Awake collects every child panel, including
 * inactive ones, and initializes each. It then opens each startsOpen panel additively and
 * deactivates the rest. Activation is tracked through the static PanelBase.OnActivated event: the
 * handler ignores panels this manager does not own and records the current and the previous active
 * panel, which OpenPrevious uses.
 */
using System.Linq;
using UnityEngine;


namespace Shared.WindowSystem
{
    public class PanelManager : MonoBehaviour
    {
        public UnityEngine.Events.UnityAction<PanelBase> OnPanelActivated;
        
        private PanelBase[] panels;

        private int index;

        public PanelBase ActivePanel { get; private set; }
        public PanelBase PreviousPanel { get; private set; }
        public PanelBase[] Panels => panels; 


        public void Open(string id, bool additive = false)
        {
            // SingleOrDefault throws if two panels share the same id.
            var panel = panels.SingleOrDefault(p => p.Id == id);

            if (panel != null)
            {
                if(additive == false)
                {
                    // A non-additive open closes every other panel except those marked persistent.
                    var panelsToDectivate = panels.Where(p => p.Id != id && p.isPersistent == false);

                    foreach (var panelToDteactivate in panelsToDectivate)
                    {
                        panelToDteactivate.Deactivate();
                    }
                }

                // Moving the panel last among its siblings draws it above them.
                if(panel.setOnTopOnStart)
                    panel.transform.SetAsLastSibling();
                panel.Activate();
            }
            else
            {
                Debug.LogErrorFormat("Panel id cannot be found. Panel id: {0}", id);
            }
        }
        
        public void Close(string id)
        {
            var panel = panels.SingleOrDefault(p => p.Id == id);

            if(panel != null)
            {
                panel.Deactivate();
            }
        }

        public void CloseAll()
        {
            foreach (var panel in panels) 
                panel.Deactivate();
        }
        
        public void OpenNext()
        {
            // Cycles through the panels by index modulo the count. For example, with 3 panels,
            // successive calls open panels 0, 1, 2 and then 0 again.
            Open(panels[index% panels.Length].Id);
            index++;
        }
        
        public void OpenPrevious()
        {
            // Opening the previous panel makes the current one the previous panel, so repeated
            // calls switch back and forth between two panels.
            if(PreviousPanel != null)
            {
                Open(PreviousPanel.Id);
            }
        }

        public bool IsActive(string id)
        {
            var panel = panels.FirstOrDefault(x => x.Id == id);
            // Checks the panel's own active flag, ignoring the state of its parents.
            return panel != null && panel.gameObject.activeSelf;
        }

        private void Awake()
        {
            // Subscribed before the loop so that panels opened at startup already update
            // ActivePanel.
            PanelBase.OnActivated += OnPanelActivatedHandler;
            panels = GetComponentsInChildren<PanelBase>(true);

            foreach (var panel in panels)
            {
                panel.Initialize();
                if (panel.startsOpen && panel.CanBeShown() == true)
                    Open(panel.Id, true);
                else
                    panel.Deactivate();
            }
        }

        private void OnDestroy()
        {
            PanelBase.OnActivated -= OnPanelActivatedHandler;
        }

        private void OnPanelActivatedHandler(PanelBase panel) 
        {
            if (panels.Contains(panel))
            {
                PreviousPanel = ActivePanel;
                ActivePanel = panel;
                OnPanelActivated?.Invoke(panel);
            }
        }
    }
}
