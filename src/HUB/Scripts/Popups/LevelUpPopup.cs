using FenteRa.Api;
using HUB.Scripts.Widgets.LevelingCircle;
using Shared.WindowSystem.Popups;
using Sirenix.OdinInspector;
using UnityEngine;
using Game.Core.Commands;
using Game.Utils.Commands;

namespace HUB.Scripts.Popups
{
    /// <summary>
    /// Hands out stored experience one level at a time, one background tap per level.
    /// </summary>
    public class LevelUpPopup : PopUp
    {
        [SerializeField] private LevelingCircleWidget levelingCircle;

        [ShowInInspector] private float experience;

        public void SetExperienceToBeConsumed(float experience) => this.experience = experience;
        
        protected override void Awake()
        {
            base.Awake();
            levelingCircle.PrepareView();
        }

        protected override void OnBackgroundClickedHandler()
        {
            if (experience > 0 && !MApi.Leveling.IsMaxLevel())
            {
                // Adds at most what the next level needs; for example 150 stored with 100 needed
                // adds 100 and keeps 50.
                float expToAdd = Mathf.Min(MApi.Leveling.GetExperienceToReachNextLevel(), experience);
                MApi.Leveling.AddExperience(expToAdd);
                experience -= expToAdd;
                TryAddRemainingExpToContinue();
                return;
            }
            
            // The ad request and close happen only once all experience is spent or the maximum
            // level is reached; a final tap whose rest stays below a level closes in
            // TryAddRemainingExpToContinue instead.
            CommandManager.Fire<OnTryToShowInterstitialAdCommand>();
            base.OnBackgroundClickedHandler();
        }

        private void TryAddRemainingExpToContinue()
        {
            // If the rest will not reach another level it is added now and, as on the other close
            // path, the ad is requested and the popup closes; otherwise the next tap continues.
            if (experience < MApi.Leveling.GetExperienceToReachNextLevel())
            {
                MApi.Leveling.AddExperience(experience);
                CommandManager.Fire<OnTryToShowInterstitialAdCommand>();
                base.OnBackgroundClickedHandler();
            }
        }
    }
}
