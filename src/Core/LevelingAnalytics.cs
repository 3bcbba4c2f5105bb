/*
 * Forwards level-up and leveling reward signals from the injected Zenject SignalBus to Analytics.
 * It subscribes in Start and unsubscribes in OnDestroy.
 */
using FenteRa.Leveling.Api;
using FenteRa.Leveling.Implementation.Signals;
using Zenject;

namespace Core
{
    public class LevelingAnalytics : UnityEngine.MonoBehaviour
    {
        [Inject] private SignalBus signalBus;

        private void Start()
        {
            signalBus.Subscribe<OnLevelUpSignal>(OnLevelUp);
            signalBus.Subscribe<OnLevelingRewardClaimedSignal>(OnLevelUpReward);
        }

        private void OnLevelUp(OnLevelUpSignal signal)
        {
            // The signal's contents are not used, so every level-up logs the same event.
            Analytics.LevelUp();
        }

        private void OnLevelUpReward(OnLevelingRewardClaimedSignal signal)
        {
            // The single claimed reward is wrapped in a one-element array because
            // ParseLevelingReward takes an array. Its result becomes the LevelUpReward payload.
            var rewardData = signal.levelingReward;

            Analytics.LevelUpReward(
                Analytics.PrizeAnalyticsData.ParseLevelingReward(new LevelingRewardData[]
                {
                    rewardData
                }));
        }
        
        private void OnDestroy()
        {
            signalBus.Unsubscribe<OnLevelUpSignal>(OnLevelUp);
            signalBus.Unsubscribe<OnLevelingRewardClaimedSignal>(OnLevelUpReward);
        }
    }
}
