/*
 * Plays the portal transition as a coroutine. It activates the Portal boost and removes companion
 * timers and companions. For the boost's remaining time it shakes the camera, applies the space
 * material and turns spawning off. It then switches to the next color set and resumes spawning and
 * play one second later.
 */
using System.Collections;
using Game.Core.Managers;
using Game.Boosts;
using Game.Utils.Commands;
using SELNOMEX.Utils;
using UnityEngine;

namespace Game.Core.Commands
{
    public struct OnPortalCommand : ICommand
    {
        public void Execute()
        {
            CoroutineManager.StartCoroutine(PlayPortalEffect());
        }

        private IEnumerator PlayPortalEffect()
        {
            GameplayCore.Boosts.Activate(BoostType.Portal);
            GameplayCore.BoostTimers.ClearTimers(BoostType.Companion.ToString());
            GameplayCore.CompanionGameplayManager.ClearCompanions();
            yield return null; // delay for one frame, so enabled ObjectManager on player registers
            // This is read after the frame wait, and the same value drives both the shake duration
            // and the wait below.
            float timeLeft = GameplayCore.Boosts.GetTimeLeft(BoostType.Portal);
            GameplayCore.CameraShake.Shake(timeLeft, 0.185f);
            GameplayCore.LevelColorSetController.SetSpaceMaterial();
            GameplayCore.TimeController.TweenTimeScale(false, true);
            GameplayCore.SpawnStrategy.IsSpawningEnabled = false;
            yield return new WaitForSeconds(timeLeft);
            // Advancing the set here also recomputes the score threshold for the following portal.
            GameplayCore.LevelColorSetController.ChangeBackground();
            yield return new WaitForSeconds(1f);
            GameplayCore.SpawnStrategy.IsSpawningEnabled = true;
            GameplayCore.GameStateController.Play();
        }
    }
}
