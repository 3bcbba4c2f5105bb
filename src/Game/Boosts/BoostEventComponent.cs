/*
 * Connects the static boost events to inspector-set UnityEvents for one boost type. While enabled
 * it listens to BoostManager. When the matching type activates or deactivates, it invokes the bool
 * state event with true or false, then the matching activate or deactivate event.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Game.Boosts
{
    public class BoostEventComponent : MonoBehaviour
    {
        [SerializeField] private BoostType type;
        [SerializeField] private BoostStateChangedEvent events;
        [SerializeField] private BoostActivated onActivate;
        [SerializeField] private BoostDeactivated onDeactivate;

        private void OnEnable()
        {
            // Subscribing here and removing in OnDisable keeps disabled components off the static
            // events, which outlive any single object.
            BoostManager.OnBoostActivated += OnBoostActivated;
            BoostManager.OnBoostDeactivated += OnBoostDeactivated;
        }

        private void OnDisable()
        {
            BoostManager.OnBoostActivated -= OnBoostActivated;
            BoostManager.OnBoostDeactivated -= OnBoostDeactivated;
        }

        private void OnBoostDeactivated(BoostType type, BoostItem boost)
        {
            if (this.type == type)
            {
                OnStateChanged(false);
                onDeactivate.Invoke();
            }
        }

        private void OnBoostActivated(BoostType type, BoostItem boost)
        {
            if (this.type == type)
            {
                OnStateChanged(true);
                onActivate.Invoke();
            }
        }

        private void OnStateChanged(bool active)
        {
            events.Invoke(active);
        }

        [Serializable]
        private class BoostStateChangedEvent : UnityEvent<bool>
        {
        }

        [Serializable] private class BoostDeactivated : UnityEvent { }

        [Serializable] private class BoostActivated : UnityEvent { }
    }
}
