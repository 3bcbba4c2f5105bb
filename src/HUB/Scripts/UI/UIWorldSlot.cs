/*
 * One world's card in the worlds list. Set stores the world and its state and redraws the names,
 * score, icons, rewards and state objects. Only a Locked card hides the boss. Only the Current
 * card gets the large icon. PlaySequence redraws a new state and starts the animation for it.
 */
using Game.Worlds;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace HUB.Scripts.UI
{
    public class UIWorldSlot : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI txtWorldName;
        [SerializeField] private TextMeshProUGUI txtBossName;
        [SerializeField] private TextMeshProUGUI txtRequiredScore;
        [SerializeField] private Image imgWorldIcon;
        [SerializeField] private Image bossAvatar;
        [SerializeField] private UIRewardsList rewardsList;
        /// <summary>
        /// One object per state, turned on by the state's value.
        /// </summary>
        [SerializeField] private GameObject[] states;
        [SerializeField] private UIAnimSequence currentSequence;
        [SerializeField] private UIAnimSequence completedSequence;
        [SerializeField] private float activeIconSize;
        /// <summary>
        /// Icon edge length for slots that are not Current.
        /// </summary>
        [SerializeField] private float inactivIconSize;

        private WorldItem item;
        private State state;

        public void Set(WorldItem worldItem, State state)
        {
            item = worldItem;
            this.state = state;
            SetupContent();
        }

        private void SetupContent()
        {
            txtWorldName.text = item.WorldName;
            txtBossName.text = item.Boss.agentName;
            txtRequiredScore.text = item.FinishPoints.ToString();
            imgWorldIcon.sprite = item.WorldIcon;
            bossAvatar.sprite = item.Boss.avatarIcon;
            rewardsList.Set(item.Rewards);

            for (int i = 0; i < states.Length; i++)
            {
                // Only the object at the index of the current state stays active; the others are
                // turned off.
                states[i].SetActive((int)state == i);
            }
            
            SetupWorldIconSize();
            SetupObjectsVisibility();
        }

        private void SetupObjectsVisibility()
        {
            // A locked world hides the boss name and avatar, and the other states show them.
            txtBossName.gameObject.SetActive(state != State.Locked);
            bossAvatar.gameObject.SetActive(state != State.Locked);
        }

        private void SetupWorldIconSize()
        {
            RectTransform t = imgWorldIcon.transform as RectTransform;
            // Current gets the active size; Locked and Completed share the inactive size.
            float size = state == State.Current ? activeIconSize : inactivIconSize;
            // SetNativeSize runs before the size is set, so the chosen size overrides the sprite's
            // native size.
            imgWorldIcon.SetNativeSize();
            t.sizeDelta = new Vector2(size, size);
        }

        public void SetState(State state)
        {
            // Reuses the stored world, so Set must have run at least once.
            Set(item, state);
        }

        public void PlaySequence(State state)
        {
            SetState(state);
            switch (state)
            {
                // Locked only redraws and has no animation.
                case State.Locked:
                    break;
                
                case State.Current:
                    currentSequence.StartSeq();
                    break;
                
                case State.Completed:
                    completedSequence.StartSeq();
                    break;
            }
        }
        
        /// <summary>
        /// The values are also used as indexes into states.
        /// </summary>
        public enum State
        {
            Locked = 0,
            Current = 1,
            Completed = 2
        }
    }
}
