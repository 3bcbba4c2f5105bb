/*
 * Fills a fixed array of reward slots from a list of leveling rewards. It shows a slot for each
 * reward and hides the slots left over.
 */
using System.Collections.Generic;
using Game.UI.Panels;
using FenteRa.Leveling.Api;
using UnityEngine;

namespace HUB.Scripts.UI
{
    public class UIRewardsList : MonoBehaviour
    {
        [SerializeField] private BonusAdReward[] rewardSlots;

        private List<LevelingRewardData> reward;

        public void Set(List<LevelingRewardData> reward)
        {
            this.reward = reward;
            SetupContent();
        }

        private void SetupContent()
        {
            // Runs to the larger count, so spare slots get hidden; 3 slots with 2 rewards fill
            // slots 0 and 1 and hide slot 2.
            int max = Mathf.Max(rewardSlots.Length, reward.Count);
            for (int i = 0; i < max; i++)
            {
                if (i >= rewardSlots.Length)
                {
                    // With more rewards than slots, e.g. 5 for 3 slots, the first 3 are filled and
                    // the loop stops with a warning at index 3.
                    Debug.LogWarning("Not enough currency slots");
                    return;
                }

                BonusAdReward rewardSlot = rewardSlots[i];
                bool hasReward = i < reward.Count;
                if (hasReward)
                {
                    LevelingRewardData rewardData = reward[i];
                    rewardSlot.SetText(BigNumbersHelper.GetConvertedNumber(rewardData.count));
                    rewardSlot.SetImage(rewardData.GetIcon());
                }

                // A slot without a reward keeps its old text and image, but it is deactivated.
                rewardSlot.Activate(hasReward);
            }
        }
    }
}
