/*
 * Interface exposing one read-only float: the scaled time since startup.
 */
namespace Game.TimeCounting.Api
{
    public interface ITimeCounter
    {
        float ScaledTimeFromStartup { get; }
    }
}
