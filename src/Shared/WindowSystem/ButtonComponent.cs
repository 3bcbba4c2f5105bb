/*
 * Base for components that need the Button on the same object; the Button is fetched on first use
 * and then cached.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Shared.WindowSystem
{
    [RequireComponent(typeof(Button))]
    public class ButtonComponent : MonoBehaviour
    {
        private Button button;
        protected Button Button => button != null ? button : button = GetComponent<Button>();
    }}
