using System;
using Game.Utils.Commands;
using Shared.Ads;

namespace Game.Core.Commands
{
    /// <summary>
    /// Shows an interstitial ad when one is ready. The callback runs after the ad, or at once when
    /// none is shown, so the flow waiting on it always goes on.
    /// </summary>
    public struct OnTryToShowInterstitialAdCommand : ICommand
    {
        private readonly Action onComplete;

        public OnTryToShowInterstitialAdCommand(Action onComplete)
        {
            this.onComplete = onComplete;
        }

        public void Execute()
        {
            InterstitialAds.ShowAd(onComplete);
        }
    }
}
