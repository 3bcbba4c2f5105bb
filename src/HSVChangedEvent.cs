/*
 * A UnityEvent whose listeners receive three float values.
 */
using UnityEngine;
using UnityEngine.Events;

public class HSVChangedEvent : UnityEvent<float, float, float> {}
