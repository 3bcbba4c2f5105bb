/*
 * Handles the player's death before a continue is offered. It disables input and starts a death
 * slow-motion effect. After a real-time delay it tweens the time scale, opens the Continue panel
 * and clears every boost timer.
 */
using Game.Core.Managers;
using Game.Utils.Commands;
using SELNOMEX.Utils;
using System.Collections;
using UnityEngine;

namespace Game.Core.Commands
{
    public struct OnGameWaitToContinueCommand : ICommand
    {
        private WaitForSecondsRealtime wait;
        
        public void Execute()
        {
            GameplayCore.PlayerInput.IsEnabled = false;
            CoroutineManager.StartCoroutine(ShowContinuePanel());
        }

        private IEnumerator ShowContinuePanel()
        {
            GameplayCore.EffectsController.EnableDeathSlowmoEffect(0.2f, 0.2f, 2);
            // The wait uses unscaled time, so the slow motion does not stretch this delay.
            yield return new WaitForSecondsRealtime(2.2f);
            GameplayCore.TimeController.TweenTimeScale(false, true);
            GameplayCore.GameUIPanelManager.Open("Continue");
            GameplayCore.BoostTimers.ClearAllTimers();
        }
    }
}
