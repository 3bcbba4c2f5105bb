/*
 * Shows the current player level, set on enable and after each level-up.
 */
using FenteRa.Api;

namespace HUB.Scripts.Widgets.Value.PlayerLevelValue
{
    public class PlayerLevelValueWidget : ValueWidget
    {
        private void Awake()
        {
            MApi.Leveling.OnLevelUp += Refresh;
        }

        private void OnDestroy()
        {
            if (MApi.Leveling != null)
            {
                MApi.Leveling.OnLevelUp -= Refresh;
            }
        }

        private void OnEnable()
        {
            Refresh(0);
        }

        /// <summary>
        /// The level argument is ignored and read from the leveling API instead, so Refresh(0) in
        /// OnEnable shows the real level.
        /// </summary>
        private void Refresh(int level)
        {
            SetValue(MApi.Leveling.GetCurrentLevel());
        }
    }
}
