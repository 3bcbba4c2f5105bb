/*
 * Drives one boost countdown widget. Prepare fills in the icon or text and activates it, and
 * SetDuration or SetProgressGetter sets the starting value. Show then runs a coroutine that
 * updates the fill after each frame until the value reaches zero, raises OnCompleted and hides the
 * widget.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Effects
{
    public class BoostUITimer : MonoBehaviour
    {
        [SerializeField] private Image timerProgress;
        [SerializeField] private Image timerImage;
        [SerializeField] private TextMeshProUGUI timerText;

		private float duration;
		private Func<float> customUpdateProgress;

        public event Action OnCompleted;

        public string Id { get; private set; }
        public float Timer { get; private set; }
        public bool IsActive => Timer > 0;

        public void SetDuration(float duration)
        {
            Timer = duration;
            this.duration = duration;
        }

        /// <summary>
        /// The getter's first reading becomes both the current value and the full duration, so
        /// later readings are shown as a fraction of it.
        /// </summary>
        public void SetProgressGetter(Func<float> progressGetter)
        {
            customUpdateProgress = progressGetter;
            Timer = customUpdateProgress();
            duration = Timer;
		}

		public void Prepare(BoostTimerData data)
        {
            if (timerImage != null)
            {
                timerImage.sprite = data.image;
                timerImage.gameObject.SetActive(!data.isText);
            }

            if (timerText != null)
            {
                timerText.text = data.text;
                timerText.gameObject.SetActive(data.isText);
            }

            Id = data.id;

            if (!gameObject.activeInHierarchy)
            {
                gameObject.SetActive(true);
            }
        }

        public void Show()
        {
            // StartCoroutine needs an active GameObject, which Prepare ensures.
            StartCoroutine(ShowCoroutine());
        }

        private IEnumerator ShowCoroutine()
        {
            // If Timer is already zero or less, the loop is skipped and OnCompleted fires at once,
            // without touching the fill.
            while (Timer > 0)
            {
                yield return new WaitForEndOfFrame();
                Timer = customUpdateProgress?.Invoke() ?? GetDefaultProgress();
                // Example: a duration of 5 and a Timer of 2.5 give a fill of 0.5.
                timerProgress.fillAmount = Timer / duration;
            }

            OnCompleted?.Invoke();
            gameObject.SetActive(false);
        }

        private float GetDefaultProgress() => Timer - Time.deltaTime;
    }
}
