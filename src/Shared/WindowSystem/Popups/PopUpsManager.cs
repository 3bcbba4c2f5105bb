/*
 * A singleton that owns the scene's popups. Queued popups are stored as actions that each set up
 * and show one popup. Update runs the next action whenever isPopupActive is false, and each action
 * sets that flag when it shows its popup. The level-up popup clears the flag in its close
 * callback, while the simple image-text popup advances the queue directly through its
 * OnDeactivated event. The blocking popup follows the start and end of rewarded ads, and the
 * can't-afford popup is shown at once without queueing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenteRa.Upgrades.Signals;
using HUB.Scripts.Popups;
using Game.Utils;
using FenteRa.Leveling.Api;
using Shared.Ads;
using UnityEngine;

namespace Shared.WindowSystem.Popups
{
    public class PopUpsManager : Singleton<PopUpsManager>
    {
        /// <summary>
        /// A first-in, first-out queue of deferred popup shows; each entry runs once when it is
        /// dequeued.
        /// </summary>
        private readonly Queue<Action> simplePopupQueue = new Queue<Action>();
        
        [SerializeField]
        private SimpleImageTextPopup simpleImageTextPopup;
        [SerializeField]
        private LevelRewardPopup levelingRewardPopup;
        [SerializeField]
        private BlockingPopup blockingPopup;
        [SerializeField]
        private NotEnoughCurrencyPopup notEnoughCurrencyPopup;
        [SerializeField]
        private PopupsConfig config;
        
        /// <summary>
        /// True while a queued popup is on screen; it stops Update from showing the next one.
        /// </summary>
        private bool isPopupActive;


        public void ShowCantAffordItemPopup()
        {
            notEnoughCurrencyPopup.Activate();
        }
        
        public void ShowLevelUpRewardPopup(List<LevelingRewardData> rewardData, string title, Action callback = null)
        {
            // Only enqueued here; nothing is shown until Update finds that no popup is active.
            simplePopupQueue.Enqueue(() =>
            {
                levelingRewardPopup.SetTitle(title);
                levelingRewardPopup.SetRewardData(rewardData);
                levelingRewardPopup.Activate(() =>
                {
                    // Clears the flag before the caller's callback runs, so Update can show the
                    // next entry on a later frame.
                    OnPopupDeactivated();
                    callback?.Invoke();
                });
                isPopupActive = true;
            });
        }

        public void ShowBlockingPopup()
        {
            blockingPopup.Activate();
        }

        public void HideBlockingPopup()
        {
            blockingPopup.Deactivate();
        }

        private void OnPopupDeactivated()
        {
            isPopupActive = false;
        }

        /// <summary>
        /// Only the caller's onDeactivated is passed on as the close callback; OnPopupDeactivated
        /// is not called, so the flag is not reset.
        /// </summary>
        private void EnqueueSimpleImageTextPopup(Sprite sprite, string headerTest, string bodyText, Action onDeactivated = null)
        {
            simplePopupQueue.Enqueue(() =>
            {
                simpleImageTextPopup.SetSprite(sprite);
                simpleImageTextPopup.SetHeaderText(headerTest);
                simpleImageTextPopup.SetText(bodyText);
                simpleImageTextPopup.Activate(onDeactivated);
                isPopupActive = true;
            });
        }

        private void Awake()
        {
            RewardedAds.OnRewardedAdStart += ShowBlockingPopup;
            RewardedAds.OnRewardedAdEnd += HideBlockingPopup;
            // Closing the simple popup runs the next queued entry immediately, without waiting for
            // Update.
            simpleImageTextPopup.OnDeactivated += TryDequeueNextPopup;
        }

        private void OnDestroy()
        {
            RewardedAds.OnRewardedAdStart -= ShowBlockingPopup;
            RewardedAds.OnRewardedAdEnd -= HideBlockingPopup;
            if (simpleImageTextPopup != null)
                simpleImageTextPopup.OnDeactivated -= TryDequeueNextPopup;
        }

        private void TryDequeueNextPopup()
        {
            // Runs the next entry, if there is one, whatever the value of isPopupActive.
            if (simplePopupQueue?.Any() == true)
                simplePopupQueue.Dequeue()?.Invoke();
        }

        private void Update()
        {
            // Shows at most one queued popup per frame, and only while no popup is marked active.
            if (simplePopupQueue.Any() == true && isPopupActive == false)
            {
                simplePopupQueue.Dequeue().Invoke();
            }
        }
    }
}
