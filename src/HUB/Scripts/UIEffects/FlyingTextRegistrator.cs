/*
 * While this object is enabled, each listed FlyingText is registered with App.UIEffectsManager
 * under its Id. On disable they are unregistered by the same Id, so lookups only find them during
 * that span.
 */
using Core.Application;
using UnityEngine;

namespace HUB.Scripts.UIEffects
{
    public class FlyingTextRegistrator : MonoBehaviour
    {
        [SerializeField] private FlyingText[] flyingTexts;

        private void OnEnable()
        {
            foreach (var ft in flyingTexts)
            {
                App.UIEffectsManager.RegisterFlyingText(ft.Id, ft);
            }
        }

        private void OnDisable()
        {
            foreach (var ft in flyingTexts)
            {
                App.UIEffectsManager.UnregisterFlyingText(ft.Id);
            }
        }
    }
}
