/*
 * After the summary screen, requests an interstitial ad and loads the hub scene through
 * ScenesLoader.TryLoadHub once the ad callback runs.
 */
using Core.SceneManagement;
using Game.Utils.Commands;

namespace Game.Core.Commands
{
    public struct OnGameSummaryConcludedCommand : ICommand
    {
        public void Execute()
        {
            CommandManager.Fire(new OnTryToShowInterstitialAdCommand(OnAdComplete));
        }

        private void OnAdComplete()
        {
            ScenesLoader.TryLoadHub();
        }
    }
}
