/*
 * Contract for commands; CommandManager.Fire calls Execute at once, in the caller's frame.
 */
namespace Game.Utils.Commands
{
    public interface ICommand
    {
        void Execute();
    }
}
