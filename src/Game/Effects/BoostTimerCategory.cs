using System;
using System.Collections.Generic;
using System.Linq;
using Game.Boosts;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Effects
{
    /// <summary>
    /// One UI group of boost timers. It hides itself once no timer is active.
    /// </summary>
    public class BoostTimerCategory : MonoBehaviour
    {
        /// <summary>
        /// Hides Object.name, so category lookups compare this field.
        /// </summary>
        public string name;
        public Image categoryImage;
        public Transform timersParent;

        private List<BoostUITimer> timersSpawned = new List<BoostUITimer>();

        private BoostsUIConfig config;

        public void Configure(BoostsUIConfig config, BoostTimerCategoryData data, string name)
        {
            this.config = config;
            if (data != null)
            {
                categoryImage.sprite = data.image;
                // The name is set only when data is given. Lookups by name depend on it.
                this.name = name;
            }
        }

        public void ShowTimer(string id, float duration)
        {
            var timer = GenerateTimer(id);
            if (timer != null)
            {
                timer.SetDuration(duration);
                timer.Show();
            }
        }

        public void ShowTimer(string id, Func<float> progressGetter)
        {
            var timer = GenerateTimer(id);
            if (timer == null) return;
            timer.SetProgressGetter(progressGetter);
            timer.Show();
        }

        /// <summary>
        /// Hides all timers and the category itself. The timers stay in the list for reuse, with
        /// their time set to 0 so they no longer count as active.
        /// </summary>
        public void ClearTimers()
        {
            foreach (var timerUI in timersSpawned)
            {
                timerUI.SetDuration(0);
                timerUI.gameObject.SetActive(false);
            }
            gameObject.SetActive(false);
        }

        private void TryHide()
        {
            if (!timersSpawned.Any(p => p.IsActive))
            {
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Returns null when the config has no data for this id.
        /// </summary>
        private BoostUITimer GenerateTimer(string id)
        {
            var data = config.TryGetData(name, id);
            if (data is null) return null;

            var timer = GetTimerAvailable(id);
            if (timer == null)
            {
                timer = Instantiate(config.boostUITimer, timersParent).GetComponent<BoostUITimer>();
                // Subscribed only once, when the timer is created, so reused timers do not
                // register it twice.
                timer.OnCompleted += TryHide;
                timersSpawned.Add(timer);
            }

            // A reused timer may still be counting down; its countdown is stopped so that Show
            // runs only one.
            timer.StopAllCoroutines();
            timer.Prepare(data);
            return timer;
        }

        private BoostUITimer GetTimerAvailable(string id)
        {
            // Reuses the existing timer with this id that has the lowest Timer value.
            return timersSpawned.Where(p => p.Id.Equals(id)).OrderBy(p => p.Timer).FirstOrDefault();
        }
    }
}
