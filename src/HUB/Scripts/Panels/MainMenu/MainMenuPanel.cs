using UnityEngine;
using UnityEngine.UI.Extensions;

namespace HUB.Scripts.Panels.MainMenu
{
    /// <summary>
    /// Owns the main menu scroll snap; its pages are its children in SubPanelType order.
    /// </summary>
    public class MainMenuPanel : MonoBehaviour
    {
        [SerializeField] private HorizontalScrollSnap scrollSnap;
        [SerializeField] private Transform pagesContainer;

        public void ScrollTo(SubPanelType type)
        {
            scrollSnap.GoToScreen((int)type);
        }

        /// <summary>
        /// Wired to the scroll snap's page changed event; tells the page that came into view.
        /// </summary>
        public void OnPageChanged(int index)
        {
            pagesContainer.GetChild(index).GetComponent<IScrollSnapElement>()?.OnScrollSnapElementSelected();
        }

        public enum SubPanelType
        {
            Shop = 0,
            Garage = 1,
            MainHub = 2
        }
    }
}
