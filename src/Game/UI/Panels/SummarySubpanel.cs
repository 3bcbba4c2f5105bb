/*
 * Base for summary subpanels: always showable, with no skip handling by default.
 */
using UnityEngine;

namespace Game.UI.Panels
{
    public abstract class SummarySubpanel : MonoBehaviour
    {
        public virtual bool CanBeShown() => true;
        public virtual void OnPanelSkipped() { }
    }
}
