// Stands in for Unity's Input: keys and mouse set by the host (Engine.Tap/Drag/PressKey) for a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }

    public static class Input
    {
        static HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Held = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        static bool[] s_MDown = new bool[3], s_MHeld = new bool[3], s_MUp = new bool[3];
        public static Vector3 mousePosition { get; internal set; }
        public static bool multiTouchEnabled = true;

        static Input() { Engine.onReset += Clear; }

        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
        public static bool anyKeyDown { get { return s_Down.Count > 0 || Array.IndexOf(s_MDown, true) >= 0; } }
        public static bool anyKey { get { return s_Held.Count > 0 || Array.IndexOf(s_MHeld, true) >= 0; } }
        public static bool GetMouseButtonDown(int button) { return s_MDown[button]; }
        public static bool GetMouseButton(int button) { return s_MHeld[button]; }
        public static bool GetMouseButtonUp(int button) { return s_MUp[button]; }
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }

        // Host side (EngineInput).
        internal static void SetKey(KeyCode key, bool down)
        {
            if (down) { s_Down.Add(key); s_Held.Add(key); }
            else if (s_Held.Remove(key)) s_Up.Add(key);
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
            s_Up.Clear();
            for (int i = 0; i < 3; i++) s_MDown[i] = s_MUp[i] = false;
        }

        static void Clear()
        {
            EndFrame();
            s_Held.Clear();
            for (int i = 0; i < 3; i++) s_MHeld[i] = false;
            mousePosition = Vector3.zero;
            multiTouchEnabled = true;
        }
    }
}
