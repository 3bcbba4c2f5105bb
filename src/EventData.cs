/*
 * Serializable wrapper holding a single UnityEvent for inspector-editable data.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class EventData {
    public UnityEvent Event;
}
