/*
 * Finishes a run: notifies the platform API and analytics, tweens the time scale, opens the
 * summary screen and converts distance score into session experience.
 */
using Core;
using Core.SceneManagement;
using Game.Core.Managers;
using Game.Utils.Commands;

namespace Game.Core.Commands
{
    public struct OnGameplayEnd : ICommand
    {
        public void Execute()
        {
            FenteRa.Api.MApi.Gameplay.EndGameplay();
            Analytics.GameplayFinished(AnalyticsUtils.GetAnalyticsScoreData(GameplayCore.ScoreManager));
            GameplayCore.TimeController.TweenTimeScale(false, true);
            GameplayCore.GameUIPanelManager.Open("SummaryScreen");
            // The int cast truncates the product toward zero. For example, a distance score of
            // 1234 with a factor of 0.1 adds 123 experience.
            GameplayCore.Session.Experience += (int)(GameplayCore.ScoreManager.DistanceScore * GameplayCore.ExperienceConfig.scoreToExperienceFactor);
        }
    }
}
