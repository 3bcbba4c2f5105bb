using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.UI.TextDialogues
{
    /// <summary>
    /// Lines of text under keys, handed out in order or at random.
    /// </summary>
    [CreateAssetMenu(fileName = "TextsDictionaryConfig", menuName = "Hub/Config/TextsDictionaryConfig")]
    public class TextsDictionaryConfig : ScriptableObject
    {
        public List<KeyTextPair> keyTextPairs = new List<KeyTextPair>();

        private readonly Dictionary<string, int> nextIndexes = new Dictionary<string, int>();

        /// <summary>
        /// Cycles through the key's texts, starting again after the last.
        /// </summary>
        public string GetNext(string key)
        {
            var texts = Find(key).texts;
            nextIndexes.TryGetValue(key, out int index);
            nextIndexes[key] = (index + 1) % texts.Count;
            return texts[index % texts.Count];
        }

        public string GetRandom(string key)
        {
            var texts = Find(key).texts;
            return texts[UnityEngine.Random.Range(0, texts.Count)];
        }

        private KeyTextPair Find(string key) => keyTextPairs.Find(p => p.key == key);

        [Serializable]
        public class KeyTextPair
        {
            public string key;
            public List<string> texts = new List<string>();
        }
    }
}
