/*
 * An energy currency widget that adds the energy limit after the shown value and swaps the text
 * for an infinity image when energy is unlimited.
 */
using Core.Application;
using HUB.Scripts.Widgets.Currency;
using TMPro;
using UnityEngine;

public class EnergyWidget : CurrencyWidget
{
    [SerializeField] private GameObject infinityImage;

    #region Unity API

    protected override void Awake()
    {
        base.Awake();
        // Subscribed in Awake and removed in OnDestroy, so limit increases call Refresh for the
        // object's whole life, enabled or not.
        App.Energy.OnLimitIncreased += Refresh;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        App.Energy.OnLimitIncreased -= Refresh;
    }

    #endregion

    public override void SetValue(float value)
    {
        base.SetValue(value);

        // Appends to whatever text the base set, so "5" with a limit of 20 reads "5/ 20".
        text.text += string.Format("/ {0}", App.Energy.EnergyLimit);
        text.gameObject.SetActive(!App.Energy.IsUnlimited);
        infinityImage.SetActive(App.Energy.IsUnlimited);
    }
}
