/*
 * Whether the finger is down; Notpressed is the default value.
 */
namespace Game.Input.Api
{
    public enum TouchState
    {
        Notpressed,
        Pressed
    }
}
