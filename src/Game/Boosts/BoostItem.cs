/*
 * Serializable upgrade level item that holds a boost's value and duration. The two setters are
 * used by the upgrade config's Generate.
 */
using FenteRa.Upgrades.Api;
using UnityEngine;

namespace Game.Boosts
{
    [System.Serializable]
    public class BoostItem : Item
    {
        [SerializeField] private float value;
        [SerializeField] private float duration;
        public float Value => value;
        public float Duration => duration;

        public void SetDuration(float duration)
        {
            this.duration = duration;
        }
        
        public void SetValue(float value)
        {
            this.value = value;
        }
    }
}
