/*
 * Holds the current game state and offers one method per transition. Each method sets the state,
 * and most also fire the command that plays that phase. OnStateChanged fires only when the value
 * actually changes, and always before the command is fired.
 */
using Game.Core.Commands;
using Game.Utils.Commands;
using UnityEngine.Events;

namespace Game.Core.Managers
{
    public class GameStateController
    {
        public UnityAction<GameState> OnStateChanged;
        
        private GameState state;
        public GameState State
        {
            get => state;
            private set
            {
                var oldValue = state;
                
                state = value;

                // Assigning the state it already has raises no event.
                if (oldValue != state)
                {
                    OnStateChanged?.Invoke(state);
                }
            }
        }
        
        /// <summary>
        /// Playing lasts only briefly here: OnGameplayStart calls StartIntro, which switches the
        /// state to Intro.
        /// </summary>
        public void StartGameplay()
        {
            State = GameState.Playing;
            CommandManager.Fire<OnGameplayStart>();
        }
        
        public void StartIntro()
        {
            State = GameState.Intro;
            CommandManager.Fire<OnIntroCommand>();
        }
        
        public void StartPortal()
        {
            State = GameState.Portal;
            CommandManager.Fire<OnPortalCommand>();
        }
        
        public void StartWorldEnding()
        {
            State = GameState.WorldEnding;
            CommandManager.Fire<OnEndOfWorldCommand>();
        }
        /// <summary>
        /// Play changes only the state and fires no command; the intro and portal coroutines call
        /// it when they finish.
        /// </summary>
        public void Play()
        {
            State = GameState.Playing;
        }
        
        public void TryToContinue()
        {
            State = GameState.Continue;
            CommandManager.Fire<OnGameWaitToContinueCommand>();
        }
        
        public void Continue()
        {
            State = GameState.Playing;
            // ContinueGameplayCommand itself calls StartIntro, so Playing is followed by Intro.
            CommandManager.Fire<ContinueGameplayCommand>();
        }
        
        public void EndGameplay()
        {
            State = GameState.Finished;
            CommandManager.Fire<OnGameplayEnd>();
        }
    }
}
