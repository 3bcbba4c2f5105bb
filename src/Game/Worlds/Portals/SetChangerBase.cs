using Game.Core;
using UnityEngine;

namespace Game.Worlds.Portals
{
    /// <summary>
    /// Follows the level set: takes the current set's graphic when enabled, so pooled objects
    /// match, and each new one when the set changes.
    /// </summary>
    public abstract class SetChangerBase<T> : MonoBehaviour where T : Component
    {
        private T targetRenderer;

        protected T TargetRenderer => targetRenderer ? targetRenderer : targetRenderer = GetComponent<T>();

        protected abstract void ChangeGraphic(PortalData data);

        private void OnEnable()
        {
            GameplayCore.LevelColorSetController.OnSetChanged += ChangeGraphic;
            ChangeGraphic(GameplayCore.LevelColorSetController.CurrentPortalData);
        }

        private void OnDisable()
        {
            if (GameplayCore.Instance != null)
            {
                GameplayCore.LevelColorSetController.OnSetChanged -= ChangeGraphic;
            }
        }
    }
}
