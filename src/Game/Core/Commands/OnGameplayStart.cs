/*
 * Starts a run: notifies the platform API, increments the profile's games count, reports
 * analytics, resets the score, enters the intro state and refreshes the unlocked companions.
 */
using Core;
using Core.Application;
using Game.Core.Managers;
using Game.Utils.Commands;

namespace Game.Core.Commands
{
    public struct OnGameplayStart : ICommand
    {
        public void Execute()
        {
            FenteRa.Api.MApi.Gameplay.StartGameplay();
            App.PlayerProfile.AnalyticsData.GamesCount++;
            Analytics.GameplayStarted();
            GameplayCore.ScoreManager.ResetScore();
            GameplayCore.GameStateController.StartIntro();
            App.CompanionsController.RefreshUnlockedCompanions();
        }
    }
}
