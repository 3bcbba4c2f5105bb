/*
 * Runs a step-by-step tutorial chosen by the player's games count. The config supplies dialog data
 * for that count, and when the condition check passes, each button listed for it is highlighted in
 * turn with a popup hint. Steps are queued as actions whose continuation is TryDequeue, run from
 * the highlighted button's click handler, so each step starts only after the player presses the
 * previous button. OnboardingHelper keeps the highlight state: it raises the button's sorting
 * order, shakes it in a looping DOTween sequence and lays one shared glow over it, and all of this
 * is undone on click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core;
using Core.Application;
using DG.Tweening;
using Game.Tutorial.OnboardingConditions;
using Game.Utils;
using Sirenix.OdinInspector;
using SRF;
using TypeReferences;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game.Tutorial
{
    public class OnboardingController : MonoBehaviour
    {
        [SerializeField] private OnboardingPopup hint;

        [SerializeField] private OnboardingConfig config;

        /// <summary>
        /// Turned off when a tutorial run starts and turned back on by its last queued step.
        /// </summary>
        [SerializeField] private ScrollRect[] scrollRectsToBlock;        
        
        /// <summary>
        /// TryShowHint picks an entry by array position equal to the games count, while
        /// PrepareHighlightedButton looks entries up by their gamesCountIndex field.
        /// </summary>
        [SerializeField] private ButtonsOnboardingData[] buttonsData;

        /// <summary>
        /// Button currently highlighted and the continuation its click runs; each ShowHint replaces
        /// both.
        /// </summary>
        private Button highlightedButton;
        private Action actionOnHighlightedButtonClick;

        /// <summary>
        /// Pending tutorial steps, one run per TryDequeue call, so progress is driven by clicks
        /// rather than by a loop.
        /// </summary>
        private Queue<Action> oboardingActionsQueue = new Queue<Action>();

        private void Start()
        {
            // Looks up the tutorial for the recorded games count once, when this controller
            // starts.
            TryShowHint(App.PlayerProfile.AnalyticsData.GamesCount);
        }

        private void EnableScrollRects(bool isEnabled)
        {
            foreach (var element in scrollRectsToBlock)
            {
                element.enabled = isEnabled;
            }
        }

        /// <summary>
        /// Inspector button that steps through tutorials from index 0, one per press, without using
        /// the real games count.
        /// </summary>
        [Button]
        public void DebugNext()
        {
            TryShowHint(debugGamesCount);
            debugGamesCount++;
        }

        private int debugGamesCount = 0;
        
        private void TryShowHint(int gamesCount)
        {
            // Returns without doing anything if onboarding is disabled or the config has no entry
            // for this games count.
            if (!config.enabled)
                return;
            if (!config.TryGetDialogData(gamesCount, out IndexToOnboardingData indexToDialogData))
                return;
            
            // With no additional condition set, the shared onboarding condition is the type passed
            // to the check.
            var conditionType = indexToDialogData.additionalCondition.Type ?? typeof(OnboardingSharedCondition);

            // The length check keeps the direct index in range: with three entries, games counts 0
            // to 2 can start a run and 3 or more cannot.
            if (buttonsData.Length > gamesCount && ClassReferencesHelper.GetBoolCondition(conditionType))
            {
                EnableScrollRects(false);

                for (int i = 0; i < buttonsData[gamesCount].buttonsToBeHighlightedInOrder.Length; i++)
                {
                    // Copies the loop variable because the for loop shares one i across all the
                    // lambdas; without the copy every step would see the final value.
                    var index = i;
                    oboardingActionsQueue.Enqueue(() =>
                    {
                        ShowHint(indexToDialogData, gamesCount, index, TryDequeue);
                    });
                }
                
                // Queued last, so scrolling comes back only after the final button is clicked.
                oboardingActionsQueue.Enqueue(() =>
                {
                    EnableScrollRects(true);
                });
                
                // Starts the first step; button clicks pull the later ones.
                TryDequeue();
            }
        }

        private void TryDequeue()
        {
            // An empty queue does nothing.
            if (oboardingActionsQueue.Any())
            {
                oboardingActionsQueue.Dequeue()?.Invoke();
            }
        }
        
        /// <summary>
        /// Fills and shows the popup for one step, highlights that step's button and stores the
        /// continuation its click will invoke.
        /// </summary>
        private void ShowHint(IndexToOnboardingData indexToDialogData, int gamesCountIndex, int buttonsIndex, Action actionOnHighlightedButtonClick = null)
        {
            TryPreparePopup(indexToDialogData, buttonsIndex);
            EnablePopup(true);

            PrepareHighlightedButton(gamesCountIndex, buttonsIndex);

            this.actionOnHighlightedButtonClick = actionOnHighlightedButtonClick;
        }

        private void PrepareHighlightedButton(int gamesCountIndex, int buttonsIndex)
        {
            // No matching entry or an out-of-range button index leaves highlightedButton null, so
            // nothing is highlighted and no listener is added.
            var buttonsOnboardingData = buttonsData.FirstOrDefault(p => p.gamesCountIndex.Equals(gamesCountIndex));
            highlightedButton = buttonsOnboardingData != null && buttonsOnboardingData.buttonsToBeHighlightedInOrder.Length > buttonsIndex ? buttonsOnboardingData.buttonsToBeHighlightedInOrder[buttonsIndex] : null;
            
            if (highlightedButton != null)
            {
                // Started on this MonoBehaviour so StopAllCoroutines in the click handler can
                // cancel it.
                StartCoroutine(OnboardingHelper.HighlighObject(highlightedButton.gameObject, config.duration, config.strenght, config.vibrato, config.delay, config.glow));

                // Removed again in OnButtonClickedHandler, so the listener lasts for one step.
                highlightedButton.onClick.AddListener(OnButtonClickedHandler);
            }
        }

        private void TryPreparePopup(IndexToOnboardingData indexToDialogData, int buttonsIndex)
        {
            // A step beyond the configured dialog entries gets no dialog, which hides the movable
            // content below.
            DialogData data = indexToDialogData.dialogData.Length > buttonsIndex ? indexToDialogData.dialogData[buttonsIndex] : null;
            
            if (data != null)
            {
                if (data.isCustomDialogPosition)
                    hint.MoveContent(data.position);
                else
                    hint.ResetContentToDefaultPosition();
                
                hint.textContent.text = data.text;
                
                // Reports the config's step count for this index plus the button index plus one; a
                // count of 4 and the second button (index 1) report step 6.
                global::Core.Analytics.TutorialStepDisplay(config.CountOnboardingSteps(indexToDialogData.index) + buttonsIndex + 1);
            }

            // Hides only the text panel when there is no dialog or its text is empty; EnablePopup
            // still shows the popup object itself.
            hint.movableContent.gameObject.SetActive(data != null && !string.IsNullOrEmpty(data.text));
        }

        private void EnablePopup(bool isEnabled) => hint.gameObject.SetActive(isEnabled);

        /// <summary>
        /// Guarded by highlightedButton, so a call after cleanup does nothing.
        /// </summary>
        private void OnButtonClickedHandler()
        {
            if (highlightedButton != null)
            {
                highlightedButton.onClick.RemoveListener(OnButtonClickedHandler);

                EnablePopup(false);
               
                // Stops the highlight coroutine: a click within its 0.5 s wait would otherwise let
                // it start the shake and glow on this button afterwards.
                StopAllCoroutines();
                // Clears the sorting override and hides the shake and glow held in
                // OnboardingHelper's shared state.
                OnboardingHelper.ResetObject(highlightedButton.gameObject);
                highlightedButton = null;
                
                // Invoked after highlightedButton is nulled, so the next step's ShowHint can set a
                // new button without it being cleared afterwards.
                actionOnHighlightedButtonClick?.Invoke();
            }
        }
    }

    [Serializable]
    public class ButtonsOnboardingData
    {
        public int gamesCountIndex;
        /// <summary>
        /// Each element is one step, highlighted in array order.
        /// </summary>
        public Button[] buttonsToBeHighlightedInOrder;
    }

    public static class OnboardingHelper
    {
        /// <summary>
        /// Highlighted objects get this order and the glow's sorter one less, placing the glow
        /// directly below the button's order.
        /// </summary>
        private const int SORTING_ORDER = 10;
        
        public static void ResetObject(GameObject uiObject)
        {
            DisableSpecialSorting(uiObject);
            HideHighlightAnimation();
        }
        
        public static void DisableSpecialSorting(GameObject uiObject)
        {
            // Clear is called on the sorter before it is removed; RemoveComponentIfExists does
            // nothing when no sorter is present.
            var canvasSorter = uiObject.GetComponent<CanvasSorter>();

            if (canvasSorter != null)
            {
                canvasSorter.Clear();
            }

            uiObject.RemoveComponentIfExists<CanvasSorter>();
        }
        
        /// <summary>
        /// One glow instance, shared by all highlights and moved between objects; hiding only
        /// deactivates it.
        /// </summary>
        private static RectTransform glow;
        public static void HideHighlightAnimation()
        {
            // Back to the start first, so a shake killed mid-motion does not leave the object
            // displaced.
            if (sequence != null) sequence.fullPosition = 0;
            // Killing and nulling leaves a clean state for repeated calls and for the next
            // StartSequence.
            sequence?.Kill();
            sequence = null;
            if(glow != null)
                glow.gameObject.SetActive(false);
        }

        /// <summary>
        /// Raises the object at once, clears any earlier animation, waits half a second, then
        /// starts the looping shake and attaches the glow.
        /// </summary>
        public static System.Collections.IEnumerator HighlighObject(GameObject uiObject, float duration, Vector3 strenght, int vibrato, float delay, GameObject glowPrefab)
        {   
            ShowObjectOnTop(uiObject);
            
            HideHighlightAnimation();
            
            yield return new WaitForSeconds(.5f);
            
            StartSequence(uiObject, duration, strenght, vibrato, delay);

            AddGlowToObject(uiObject.GetComponent<RectTransform>(), glowPrefab);
        }

        private static void ShowObjectOnTop(GameObject uiObject)
        {
            var canvasSorter = uiObject.GetOrAddComponent<CanvasSorter>();

            canvasSorter.SetSortingOrder(SORTING_ORDER);
        }

        /// <summary>
        /// One sequence at a time; HighlighObject calls HideHighlightAnimation before replacing it,
        /// so the earlier shake is killed first.
        /// </summary>
        private static Sequence sequence;

        private static void StartSequence(GameObject uiObject, float duration, Vector3 strenght, int vibrato, float delay)
        {
            var rect = uiObject.GetComponent<RectTransform>();
            
            sequence = DOTween.Sequence();
            // SetLoops(-1) repeats the shake until the sequence is killed.
            sequence.Append(rect.DOShakePosition(duration, strenght, vibrato).SetDelay(delay)).SetLoops(-1);
            sequence.Play();
        }

        private static void AddGlowToObject(RectTransform rect, GameObject glowPrefab)
        {
            // Instantiated once under the first highlighted rect and reused afterwards.
            if (glow == null)
            {
                glow = UnityEngine.Object.Instantiate(glowPrefab, rect).GetComponent<RectTransform>();
            }

            glow.gameObject.SetActive(false);
            
            glow.parent = rect;

            glow.gameObject.SetActive(true);
            
            // Zero offsets with anchors from 0 to 1 stretch the glow to fill the button's rect
            // exactly.
            glow.anchorMin = Vector2.zero;
            glow.anchorMax = new Vector2(1f,1f);
            
            glow.offsetMin = Vector2.zero;
            glow.offsetMax = Vector2.zero;
            
            // Null-conditional, so a glow prefab without a CanvasSorter still works.
            glow.GetComponentInChildren<CanvasSorter>()?.SetSortingOrder(SORTING_ORDER - 1);

        }
    }
}
