/*
 * Resumes play after a continue: reopens the HUD, clears the screen, respawns the player and then
 * reruns the intro sequence.
 */
using Game.Core.Managers;
using Game.Utils.Commands;
using UnityEngine;

namespace Game.Core.Commands
{
    public struct ContinueGameplayCommand : ICommand
    {
        public void Execute()
        {
            GameplayCore.GameUIPanelManager.Open("GameHUD", false);
            GameplayCore.ObjectManager.WipeScreen();
            GameMaster.SpawnPlayer();
            GameplayCore.GameStateController.StartIntro();
        }
    }
}
