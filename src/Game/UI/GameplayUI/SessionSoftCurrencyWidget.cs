/*
 * Shows the session's soft currency, set once on Awake and then kept current through the session's
 * change event.
 */
using HUB.Scripts.Widgets.Value;
using Game.Core;
using UnityEngine;

namespace Game.UI.GameplayUI {
    public class SessionSoftCurrencyWidget : ValueWidget {
        private Session session;

        private void Awake() {
            session = GameplayCore.Session;
            session.OnSoftCurrencyChanged += SetValue;
            SetValue(session.SoftCurrency);
        }
    }
}
