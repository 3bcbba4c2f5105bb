/*
 * A debug helper that drives the PanelManager on the same object: the right arrow key calls
 * OpenNext and the left arrow key calls OpenPrevious.
 */
using UnityEngine;


namespace Shared.WindowSystem.Tests
{
    public class PanelManagerTester : MonoBehaviour
    {
        private PanelManager panelManager;

        private void Awake()
        {
            // Expects a PanelManager on this same object.
            panelManager = GetComponent<PanelManager>();
        }

        private void Update()
        {
            if(Input.GetKeyDown(KeyCode.RightArrow))
            {
                panelManager.OpenNext();
            }
            if(Input.GetKeyDown(KeyCode.LeftArrow))
            {
                panelManager.OpenPrevious();
            }
        }
    }
}
