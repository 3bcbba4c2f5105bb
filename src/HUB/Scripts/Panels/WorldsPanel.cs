/*
 * Builds one slot per world in the config and marks each slot Locked, Current or Completed. When
 * the current world can be completed, it then plays an animation that completes it and unlocks the
 * next one. The slots list is shared by setup and the animation, and the animation indexes it by
 * the profile's last world level. Enabling the panel also marks it as shown in the onboarding
 * data.
 */
using System.Collections;
using System.Collections.Generic;
using Game.Worlds;
using HUB.Scripts.UI;
using SELNOMEX.Audio.API;
using Shared.WindowSystem;
using Sirenix.OdinInspector;
using UnityEngine;
using Core;
using Core.Application;

namespace HUB.Scripts.Panels
{
    public class WorldsPanel : PanelBase
    {
        [SerializeField] private Transform content;
        [SerializeField] private WorldsConfig config;
        [SerializeField] private UIWorldSlot slotPrefab;
        [SerializeField] private AudioClip worldCompleteSound;
        [SerializeField] private AudioClip worldUnlockedSound;
        
        /// <summary>
        /// The first entry is the prefab instance itself, and clones follow in world order.
        /// </summary>
        private List<UIWorldSlot> slots = new List<UIWorldSlot>();

        private void OnEnable()
        {
            // Makes the scene's prefab instance serve as slot 0, so only the following worlds need
            // clones.
            slots.Add(slotPrefab);
            Setup();

            App.PlayerProfile.OnboardingData.WorldsPanelShown = true;
        }

        private UIWorldSlot GetSlot(int index)
        {
            // Only one clone is added per call, so indexes must be asked for in ascending order,
            // as Setup's loop does.
            if (index >= slots.Count)
            {
                UIWorldSlot slot = Instantiate(slotPrefab, content);
                slots.Add(slot);
            }
            return slots[index];
        }

        private void Setup()
        {
            List<WorldItem> items = config.GetAllItems();
            WorldItem currentItem = config.CurrentLevelItem;
            // Starts at the maximum so every world before the current one is found reads as
            // completed.
            int currentItemIndex = int.MaxValue;
            
            for (int i = 0; i < items.Count; i++)
            {
                UIWorldSlot slot = GetSlot(i);
                
                if (items[i] == currentItem)
                {
                    currentItemIndex = i;
                }

                // A world before the current one in the list is Completed and one after it is
                // Locked, since the current index is only known from its own step on.
                UIWorldSlot.State state = i == currentItemIndex ? UIWorldSlot.State.Current : currentItemIndex > i ? UIWorldSlot.State.Completed : UIWorldSlot.State.Locked;
                
                slot.Set(config.GetItem(i), state);
                slot.gameObject.SetActive(true);

                // Each slot moves to the top of content in turn, so the last world ends up first
                // and the first world last.
                slot.transform.SetAsFirstSibling();
            }

            // Slots are set up before unlocking, because the animation reads slots by index.
            TryUnlockWorld();
        }

        private void TryUnlockWorld()
        {
            if (!App.Worlds.CanBeCompleted)
            {
                return;
            }

            Unlock();
        }

        [Button]
        private void Unlock()
        {
            StartCoroutine(PlayUnlockAnimation());
        }

        private IEnumerator PlayUnlockAnimation()
        {
            // The profile's last world level is used directly as a slot index, so it must match
            // the order of the config list.
            int currentLevel = App.PlayerProfile.LastWorldLevel;
            int newLevel = currentLevel + 1;

            bool rewardsClaimed = false;

            UIWorldSlot currentSlot = slots[currentLevel];
            // The next slot is drawn locked before any animation, so it is not shown as Current
            // while the completed one plays.
            slots[newLevel].SetState(UIWorldSlot.State.Locked);
            currentSlot.PlaySequence(UIWorldSlot.State.Completed);
            
            HAudio.Sound.Play(worldCompleteSound);
            
            yield return new WaitForSeconds(2.0f);

            // The coroutine waits here until the rewards callback sets the flag, so the unlock
            // only plays after the claim finishes.
            App.Worlds.ClaimRewards(() =>
            {
                rewardsClaimed = true;
            });

            while (!rewardsClaimed)
            {
                yield return null;
            }

            yield return new WaitForSeconds(0.35f);
            
            HAudio.Sound.Play(worldUnlockedSound);

            slots[newLevel].PlaySequence(UIWorldSlot.State.Current);
        }
        
        /// <summary>
        /// Shown only after GDPR is accepted and while a world can be completed.
        /// </summary>
        public override bool CanBeShown()
        {
            return App.PlayerProfile.AnalyticsData.IsGdprAccepted && App.Worlds.CanBeCompleted;
        }
    }
}
