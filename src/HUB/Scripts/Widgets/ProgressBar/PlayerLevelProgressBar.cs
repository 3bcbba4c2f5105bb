/*
 * Keeps a bar filled with the player's leveling progress, refreshed on enable and on each
 * experience change.
 */
using FenteRa.Api;

namespace HUB.Scripts.Widgets.ProgressBar
{
    public class PlayerLevelProgressBar : ProgressBar
    {
        private void Awake()
        {
            MApi.Leveling.OnExperienceChanged += Refresh;
        }

        private void OnDestroy()
        {
            // The null check lets destruction pass when MApi.Leveling is already gone.
            if (MApi.Leveling != null)
            {
                MApi.Leveling.OnExperienceChanged -= Refresh;   
            }
        }

        private void OnEnable()
        {
            Refresh(0);
        }

        /// <summary>
        /// The passed experience is ignored, and progress is read fresh from the leveling API.
        /// </summary>
        private void Refresh(float currentExperience)
        {
            SetProgress(MApi.Leveling.GetPlayerLevelingProgress());
        }
    }
}
