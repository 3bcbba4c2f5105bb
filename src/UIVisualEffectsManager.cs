/*
 * Keeps a registry of flying-text effects keyed by string id and plays one with the given text
 * from a starting position. An effect must be registered before it can be spawned, and unknown ids
 * skip the animation.
 */
using System;
using System.Collections.Generic;
using HUB.Scripts.UIEffects;
using UnityEngine;

public class UIVisualEffectsManager
{
    #region Flying Elements Registry

    private Dictionary<string, FlyingText> flyingTexts = new Dictionary<string, FlyingText>();

    public void RegisterFlyingText(string id, FlyingText flyingText)
    {
        // Add throws on a duplicate id, so an id must be unregistered before it is registered
        // again. Removing an unknown id does nothing.
        flyingTexts.Add(id, flyingText);
    }

    public void UnregisterFlyingText(string id)
    {
        flyingTexts.Remove(id);
    }

    public void SpawnFloatingTextEffect(string id, string textValue, Vector3 startingPosition, Action callback = null)
    {
        FlyingText flyingText;
        // For an unknown id, no effect plays and the callback runs at once, so what it credits is
        // not lost.
        if (flyingTexts.TryGetValue(id, out flyingText))
        {
            flyingText.SetText(textValue);
            flyingText.FlyFrom(startingPosition, callback);
        }
        else
            callback?.Invoke();
    }

    public void SpawnBonusCurrencyEffect(string id, int value, Vector3 startingPosition, Action callback = null)
    {
        // Zero or negative values show no effect and the callback does not run. A value of 7 is
        // shown as "+7".
        if (value <= 0)
        {
            return;
        }
        
        var prefix        = value > 0 ? "+" : string.Empty;
        var formattedText = $"{prefix}{value}";
        SpawnFloatingTextEffect(id, formattedText, startingPosition, callback);
    }

    #endregion
}
