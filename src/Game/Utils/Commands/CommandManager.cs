namespace Game.Utils.Commands
{
    /// <summary>
    /// Runs a command at once, in the caller's frame, so state set by the caller right before
    /// firing is what the command sees.
    /// </summary>
    public static class CommandManager
    {
        public static void Fire<T>() where T : ICommand, new()
        {
            Fire(new T());
        }

        public static void Fire<T>(T command) where T : ICommand
        {
            command.Execute();
        }
    }
}
