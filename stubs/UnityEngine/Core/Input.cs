// Stands in for UnityEngine.Input. Nothing reads a device: the host/tests set the state (stand-in only members):
//   Input.SetKey(KeyCode, bool down)             a key held or released
//   Input.SetPointer(bool pressed, Vector2 pos)  one finger / mouse button 0 (touches are also reported as the mouse, as in Unity)
// "Down"/"Up" and touch phases are worked out against the previous frame; EngineLoop.Tick moves the frame on.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Alpha8 = 56, RightArrow = 275, LeftArrow = 276 }
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public partial struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public partial class Input
    {
        static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_PrevKeys = new HashSet<KeyCode>();
        static bool s_Pressed, s_WasPressed;
        static Vector2 s_Position, s_PrevPosition;

        public static void SetKey(KeyCode key, bool down) { if (down) s_Keys.Add(key); else s_Keys.Remove(key); }
        public static void SetPointer(bool pressed, Vector2 position) { s_Pressed = pressed; s_Position = position; }

        public static bool GetKey(KeyCode key) => s_Keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_Keys.Contains(key) && !s_PrevKeys.Contains(key);

        public static Vector3 mousePosition => s_Position;
        public static bool GetMouseButton(int button) => button == 0 && s_Pressed;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_Pressed && !s_WasPressed;
        public static bool GetMouseButtonUp(int button) => button == 0 && !s_Pressed && s_WasPressed;

        public static int touchCount => s_Pressed || s_WasPressed ? 1 : 0;
        public static Touch GetTouch(int index) => new Touch
        {
            position = s_Position,
            deltaPosition = s_WasPressed ? s_Position - s_PrevPosition : Vector2.zero,
            phase = !s_Pressed ? TouchPhase.Ended : !s_WasPressed ? TouchPhase.Began : s_Position != s_PrevPosition ? TouchPhase.Moved : TouchPhase.Stationary,
        };

        internal static void EndFrame()
        {
            s_PrevKeys.Clear();
            s_PrevKeys.UnionWith(s_Keys);
            s_WasPressed = s_Pressed;
            s_PrevPosition = s_Position;
        }

        internal static void Reset()
        {
            s_Keys.Clear();
            s_Pressed = false;
            s_Position = Vector2.zero;
            EndFrame();
        }
    }
}
