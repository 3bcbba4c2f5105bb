/*
 * Holds a text label that can be shown and sent flying as a particle effect, and is looked up by
 * its serialized id. FlyFrom shows the View that Awake fetched and hands the start point and
 * callback to the FlyingParticle, so FlyFrom must not run before Awake.
 */
using Core.Application;
using Shared.WindowSystem.Views;
using System;
using TMPro;
using UnityEngine;

namespace HUB.Scripts.UIEffects
{
    public class FlyingText : MonoBehaviour
    {
        [SerializeField] private string id;
        [SerializeField] private TextMeshProUGUI text;
        [SerializeField] private FlyingTextConfig config;
        [SerializeField] private FlyingParticle flyingParticle;

        private View view;
        private RectTransform rect;
        
        public string Id => id;
        public bool IsFlying { get; private set; }
        /// <summary>
        /// Fetched on first access and cached, so it works even when read before Awake.
        /// </summary>
        public RectTransform RectTransform
        {
            get
            {
                if (rect == null)
                {
                    rect = GetComponent<RectTransform>();
                }
                return rect;
            }
        }

        public void SetText(string textString)
        {
            text.text = textString;
        }

        public void FlyFrom(Vector3 from, Action callback = null)
        {
            view.Show();
            flyingParticle.Show(from, callback);
        }

        protected virtual void Awake()
        {
            view = GetComponent<View>();
        }
    }
}
