/*
 * A text popup placed in the world: Set updates its label, and Despawn hands the object back to
 * the shared spawner.
 */
using Game.Core;
using TMPro;
using UnityEngine;

namespace Game.Effects
{
    public class FloatingText : MonoBehaviour
    {
        [SerializeField] private TextMeshPro textField;

        public void Set(string text)
        {
            textField.text = text;
        }

        public void Despawn()
        {
            GameplayCore.Spawner.Despawn(gameObject);
        }
    }
}
