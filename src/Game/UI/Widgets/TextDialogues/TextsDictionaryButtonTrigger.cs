/*
 * Makes a button click set a TextsDictionary line for one fixed key, either at random or in
 * sequence.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Game.UI.Widgets.TextDialogues
{
    public class TextsDictionaryButtonTrigger : MonoBehaviour
    {
        [SerializeField] TextsDictionary textsDictionary;
        [SerializeField] Button          button;
        [SerializeField] string          keyToTrigger;
        [SerializeField] bool            setRandom;

        void Awake()
        {
            // Falls back to a Button on this object; if there is none, the trigger does nothing.
            if (button == null)
            {
                button = this.GetComponent<Button>();
            }
            
            if (button != null)
            {
                button.onClick.AddListener(OnClickedHandler);
            }
        }

        void OnDestroy()
        {
            if (button != null)
            {
                button.onClick.RemoveListener(OnClickedHandler);
            }
        }

        /// <summary>
        /// Each click asks the dictionary for a line under keyToTrigger; setRandom picks a random
        /// line instead of the next one.
        /// </summary>
        void OnClickedHandler()
        {
            if (setRandom)
            {
                textsDictionary.SetRandom(keyToTrigger);
            }
            else
            {
                textsDictionary.SetNext(keyToTrigger);   
            }
        }
    }
}
