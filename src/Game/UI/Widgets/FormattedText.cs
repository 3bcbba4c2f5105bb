using TMPro;
using UnityEngine;

namespace Game.UI.Widgets
{
    /// <summary>
    /// A label that puts its value into a pattern, e.g. "{0} pts" with "120" reads "120 pts".
    /// </summary>
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class FormattedText : MonoBehaviour
    {
        [SerializeField] private string pattern = "{0}";

        private TextMeshProUGUI textMesh;

        private TextMeshProUGUI TextMesh => textMesh ? textMesh : textMesh = GetComponent<TextMeshProUGUI>();

        public void SetText(string value)
        {
            TextMesh.text = string.Format(pattern, value);
        }
    }
}
