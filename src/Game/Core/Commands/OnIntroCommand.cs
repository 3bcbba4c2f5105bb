/*
 * Runs the intro as a coroutine. It activates a Nitro boost and enables input one frame later.
 * Once the nitro's remaining time plus one second has passed, it sets the time scale according to
 * whether the screen is being touched and switches to Playing.
 */
using System.Collections;
using Game.Boosts;
using Game.Core.Managers;
using Game.Input.Api;
using Game.Utils;
using Game.Utils.Commands;
using SELNOMEX.Utils;
using UnityEngine;

namespace Game.Core.Commands
{
    public struct OnIntroCommand : ICommand
    {
        public void Execute()
        {
            CoroutineManager.StartCoroutine(PlayIntro());
        }

        private IEnumerator PlayIntro()
        {
            GameplayCore.Boosts.Activate(BoostType.Nitro);
            yield return null; // delay for one frame, so enabled ObjectManager on player registers
            GameplayCore.PlayerInput.IsEnabled = true;
            GameplayCore.TimeController.TweenTimeScale(false, false);
            // This is read after the one-frame wait, so it reflects the boost already running.
            float timeLeft = GameplayCore.Boosts.GetTimeLeft(BoostType.Nitro);
            // The wait uses scaled time, so changes to the time scale stretch or shorten this
            // delay.
            yield return new WaitForSeconds(timeLeft + 1f);
            GameplayCore.TimeController.TweenTimeScale(GameplayCore.PlayerInput.State == TouchState.Notpressed);
            GameplayCore.GameStateController.Play();
        }
    }
}
