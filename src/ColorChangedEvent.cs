/*
 * A serializable UnityEvent whose listeners receive a Color, so listeners can be wired in the
 * Inspector.
 */
using System;
using UnityEngine.Events;
using UnityEngine;

[Serializable]
public class ColorChangedEvent : UnityEvent<Color> {}
