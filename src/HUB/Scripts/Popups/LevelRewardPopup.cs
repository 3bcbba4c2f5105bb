/*
 * Shows a list of level rewards one at a time, each with its own show animation, and plays the
 * hide animation after the last one. SetRewardData must come before Activate, which stores the
 * hide callback, shows the popup and displays the first reward. Taps step through the rest.
 * Disabling the popup runs the callback once and resets the position for the next use.
 */
using System.Collections.Generic;
using DG.Tweening;
using FenteRa.Leveling.Api;
using Shared.WindowSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace HUB.Scripts.Popups
{
    public class LevelRewardPopup : UIElement
    {
        [SerializeField] private TextMeshProUGUI txtTitle;
        [SerializeField] private TextMeshProUGUI txtAmount;
        [SerializeField] private Image imgIcon;

        [SerializeField] private UIAnimSequence showSequence;
        [SerializeField] private UIAnimSequence hideSequence;

        private List<LevelingRewardData> rewards;
        private System.Action onHide;
        /// <summary>
        /// Index of the next reward to show, which equals the number already shown.
        /// </summary>
        private int rewardIndex;
 
        public void SetRewardData(List<LevelingRewardData> rewardData)
        {
            rewards = rewardData;
        }

        public bool TryShowNextReward()
        {
            // Returns false with no rewards set, an empty list, or every reward already shown.
            if (rewards == null || rewards.Count == 0 || rewardIndex >= rewards.Count)
            {
                return false;
            }
            
            if (showSequence.IsPlaying())
            {
                showSequence.Sequence.Complete();
            }

            LevelingRewardData data = rewards[rewardIndex];
            txtAmount.text = data.count.ToString();
            imgIcon.sprite = data.GetIcon();
            
            if (showSequence.IsPlaying())
            {
                showSequence.Sequence.Complete();
            }

            showSequence.StartSeq();
            // Advanced after showing; with two rewards, Activate shows index 0, the first tap
            // shows index 1, and the second tap finds 2 and hides.
            rewardIndex++;
            return true;
        }

        public void OnTap()
        {
            if (TryShowNextReward())
            {
                return;
            }

            // A running show animation is completed first, so the hide does not overlap it.
            if (showSequence.IsPlaying())
            {
                showSequence.Sequence.Complete();
            }
            hideSequence.StartSeq();
        }

        private void OnDisable()
        {
            // The callback is cleared after it runs, so a later disable does not run it again.
            onHide?.Invoke();
            onHide = null;
            // Reset so the next Activate starts at the first reward.
            rewardIndex = 0;
        }

        public void SetTitle(string title)
        {
            txtTitle.text = title;
        }

        public void Activate(System.Action onHide)
        {
            this.onHide = onHide;
            gameObject.SetActive(true);
            TryShowNextReward();
        }
    }
}
