// Stands in for Unity's Input, Touch, TouchPhase, KeyCode, Screen and RuntimePlatform; the host feeds the state.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { Escape = 27 }
    public enum RuntimePlatform { Android }

    public struct Touch
    {
        public Touch(int fingerId, Vector2 position, TouchPhase phase) { this.fingerId = fingerId; this.position = position; this.phase = phase; }
        public int fingerId { get; }
        public Vector2 position { get; }
        public TouchPhase phase { get; }
    }

    // The host sets mousePosition, calls PressMouse/ReleaseMouse, PressKey and SetTouches before a
    // frame; EndFrame (after the frame's updates) ends the one-frame Down/Up states, turns
    // Began/Moved touches into Stationary and drops Ended/Canceled ones.
    public static class Input
    {
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static Touch[] list = new Touch[0];

        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static int touchCount => list.Length;
        public static Touch[] touches => (Touch[])list.Clone();
        public static Touch GetTouch(int index) => list[index];

        public static void PressMouse(int button = 0) { if (!held[button]) down[button] = true; held[button] = true; }
        public static void ReleaseMouse(int button = 0) { if (held[button]) up[button] = true; held[button] = false; }
        public static void PressKey(KeyCode key) => keysDown.Add(key);
        // Touches also move the simulated mouse (Input.simulateMouseWithTouches, on by default) to the first touch.
        public static void SetTouches(params Touch[] touches)
        {
            list = (Touch[])touches.Clone();
            if (list.Length > 0) mousePosition = list[0].position;
        }

        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) down[i] = up[i] = false;
            keysDown.Clear();
            var next = new List<Touch>();
            foreach (Touch t in list)
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
                next.Add(new Touch(t.fingerId, t.position, TouchPhase.Stationary));
            }
            list = next.ToArray();
        }

        internal static void Reset()
        {
            EndFrame();
            for (int i = 0; i < 3; i++) held[i] = false;
            list = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }

    // A portrait 1080x1920 phone at 480 dpi.
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static float dpi => 480f;
    }
}
