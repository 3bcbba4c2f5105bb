using Core.Application;
using Game;
using Shared.CurrencyTranslation;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace HUB.Scripts.Widgets.Currency
{
    /// <summary>
    /// Shows the amount of config.currencyType and refreshes only on changes to that currency.
    /// </summary>
    public class CurrencyWidget : Value.ValueWidget
    {
        [SerializeField] protected CurrencyWidgetConfig config;

        /// <summary>
        /// Overrides must call base, or the handler is never added or never removed.
        /// </summary>
        protected virtual void Awake()
        {
            App.Economy.OnCurrencyChanged += OnCurrencyChangedHandler;
        }

        protected virtual void OnDestroy()
        {
            App.Economy.OnCurrencyChanged -= OnCurrencyChangedHandler;
        }

        private void OnEnable()
        {
            Refresh();
        }

        private void OnCurrencyChangedHandler(CurrencyType type)
        {
            if (type == config.currencyType)
            {
                Refresh();    
            }
        }

        protected virtual float GetCurrencyValue()
        {
           // A missing currency entry is shown as 0.
           return App.Economy.GetCurrency(config.currencyType)?.amount ?? 0;
        }

        protected void Refresh()
        {
            SetValue(GetCurrencyValue());
        }

#if UNITY_EDITOR
        // Editor-only cheat: holding 8 adds 10 of the currency every frame.
        private void Update()
        {
            if (Input.GetKey(KeyCode.Alpha8))
            {
                App.Economy.AddCurrency(config.currencyType, 10);
            }
        }
#endif
    }
}
