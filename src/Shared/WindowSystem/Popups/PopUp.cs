/*
 * A UIElement popup with optional background and OK buttons, each of which closes it by default;
 * subclasses can override either handler. Activate with a callback stores the callback, and
 * OnDeactivate invokes it on each later close.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Shared.WindowSystem.Popups
{
    public class PopUp : UIElement
    {
        [SerializeField]
        protected Button backgroundButton;
        [SerializeField]
        private TextMeshProUGUI headerField;
        [SerializeField]
        private Button okButton;

        private Action onDeactivateCallback;

        protected override void Awake()
        {
            base.Awake();
            
            if (backgroundButton != null)
                backgroundButton.onClick.AddListener(OnBackgroundClickedHandler);
            
            if (okButton != null)
                okButton.onClick.AddListener(OnOkClickedHandler);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (backgroundButton != null)
                backgroundButton.onClick.RemoveListener(OnBackgroundClickedHandler);
            if (okButton != null)
                okButton.onClick.RemoveListener(OnOkClickedHandler);
        }

        protected virtual void OnBackgroundClickedHandler()
        {
            Deactivate();
        }

        protected virtual void OnOkClickedHandler()
        {
            Deactivate();
        }

        public void Activate(Action onDeactivateCallback)
        {
            Activate();
            // Stored after Activate runs. It is not cleared on close, so it fires again on later
            // closes until another callback replaces it.
            this.onDeactivateCallback = onDeactivateCallback;
        }

        protected override void OnDeactivate()
        {
            onDeactivateCallback?.Invoke();
        }

        public void SetHeaderText(string text)
        {
            headerField.text = text;
        }

        public void AddOkListener(UnityEngine.Events.UnityAction callback)
        {
            // Without an OK button, the listener is silently dropped.
            if (okButton == null)
                return;

            // Listeners added here run alongside OnOkClickedHandler, and OnDestroy does not remove
            // them.
            okButton.onClick.AddListener(callback);
        }
    }
}
