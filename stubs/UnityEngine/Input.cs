// Stands in for Unity's Input: keys and mouse set by the host (Engine.Tap/Drag/PressKey) for a frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static bool[] s_MDown = new bool[3], s_MHeld = new bool[3], s_MUp = new bool[3];
        public static Vector3 mousePosition { get; internal set; }
        public static bool multiTouchEnabled = true;

        static Input() { Engine.onReset += Clear; }

        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return s_MDown[button]; }
        public static bool GetMouseButtonUp(int button) { return s_MUp[button]; }

        // Host side (EngineInput).
        internal static void SetKey(KeyCode key)
        {
            s_Down.Add(key);
        }

        internal static void SetMouse(int button, bool down)
        {
            if (down) { s_MDown[button] = s_MHeld[button] = true; }
            else if (s_MHeld[button]) { s_MHeld[button] = false; s_MUp[button] = true; }
        }

        // Engine.Step calls this at the end of each frame: one-frame flags end.
        internal static void EndFrame()
        {
            s_Down.Clear();
            for (int i = 0; i < 3; i++) s_MDown[i] = s_MUp[i] = false;
        }

        static void Clear()
        {
            EndFrame();
            for (int i = 0; i < 3; i++) s_MHeld[i] = false;
            mousePosition = Vector3.zero;
            multiTouchEnabled = true;
        }
    }
}
