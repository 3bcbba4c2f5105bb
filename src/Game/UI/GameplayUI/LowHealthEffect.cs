/*
 * Pulses this object's scale and flashes a set of graphics toward a warning colour. It loops while
 * the player's health is at or below a quarter and rests otherwise.
 */
using System.Collections.Generic;
using Core;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using static Game.Core.GameplayCore;

namespace Game.UI.GameplayUI
{
    public class LowHealthEffect : MonoBehaviour {
        [SerializeField] private List<Graphic> targetGraphics;
        [SerializeField] private Color         targetColor;

        private Sequence sequence;

        /// <summary>
        /// Reads as 0 when there is no object manager or player, which also counts as low health
        /// and starts the effect.
        /// </summary>
        private static float PlayerHealthPercentage {
            get {
                if (ObjectManager == null || ObjectManager.PlayerAgent == null) {
                    return 0f;
                }

                return ObjectManager.PlayerAgent.Health.HealthPercentage;
            }
        }

        private void Awake() {
            SetupSequence();
        }

        private void SetupSequence() {
            sequence = DOTween.Sequence();
            sequence.Append(transform.DOPunchScale(Vector3.one * 0.15f, 1f, 2));

            foreach (var graphic in targetGraphics) {
                sequence.Join(graphic.DOColor(targetColor, 1f).SetEase(Ease.Flash, 2f, 0f));
            }

            // Loops forever but starts paused; Update only plays or pauses it.
            sequence.SetLoops(-1).Pause();
        }

        private void Update() {
            if (PlayerHealthPercentage <= 0.25f) {
                Play();
            } else {
                Stop();
            }
        }

        private void Play() {
            if (!sequence.IsPlaying()) {
                sequence.Play();
            }
        }

        private void Stop() {
            if (sequence.IsPlaying()) {
                // Restart then Pause rewinds to the first frame, so scale and colours go back to
                // their starting values.
                sequence.Restart();
                sequence.Pause();
            }
        }
    }
}
