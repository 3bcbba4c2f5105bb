/*
 * Fills the TextMeshPro text on the same object with lines looked up by key in a config, either
 * the next line or a random one. It can optionally pick a random key on every enable.
 */
using UnityEngine.Events;
using UnityEngine;
using TMPro;
using Core.Extensions;
using Game.UI.TextDialogues;

namespace Game.UI.Widgets.TextDialogues
{
    public class TextsDictionary : MonoBehaviour
    {
        [SerializeField] TextsDictionaryConfig config;
        [SerializeField] bool                  randomOnEnable;

        private TextMeshProUGUI text;
        /// <summary>
        /// Fetched from this object on first use and cached; every text change goes through it.
        /// </summary>
        public  TextMeshProUGUI Text
        {
            get
            {
                if (text == null)
                {
                    text = this.GetComponent<TextMeshProUGUI>();
                }
                
                return text;
            }
        }

        public UnityEvent OnChanged;

        public void SetNext(string key)
        {
            SetTextValue(config.GetNext(key));
        }

        public void SetRandom(string key)
        {
            SetTextValue(config.GetRandom(key));
        }

        /// <summary>
        /// Picks a random key from the config's pairs, then a random line under that key; also
        /// available from the inspector context menu.
        /// </summary>
        [ContextMenu("Random")]
        public void Random()
        {
            SetRandom(config.keyTextPairs.PickRandom().key);
        }
        
        private void SetTextValue(string value)
        {
            // Literal backslash-n sequences in config text become line breaks. OnChanged fires
            // only when the converted value differs from the displayed text.
            value = value.Replace("\\n", "\n");
            if (Text.text != value)
            {
                Text.text = value;
                OnChanged?.Invoke();
            }
        }

        private void OnEnable()
        {
            if (randomOnEnable)
            {
                Random();
            }
        }
    }
}
