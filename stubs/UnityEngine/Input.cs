// Stand-in for the Unity engine's Input: keys, mouse buttons and touches, fed from outside (the
// host or a test) through the Set* methods. A press or release shows in GetKeyDown/GetKeyUp for
// the frame it happened in: EndFrame, called at the end of each frame, clears those and moves
// touches on (ended touches go, began/moved ones become stationary).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        private static readonly List<Touch> s_Touches = new List<Touch>();

        public static Vector3 mousePosition { get; private set; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 acceleration { get; private set; }

        // --- fed from outside ---

        public static void SetKeyDown(KeyCode key)
        {
            if (held.Add(key)) pressed.Add(key);
        }

        public static void SetKeyUp(KeyCode key)
        {
            if (held.Remove(key)) released.Add(key);
        }

        public static void SetMouse(Vector3 position) { mousePosition = position; }

        public static void SetMouseButtonDown(int button) { SetKeyDown(KeyCode.Mouse0 + button); }

        public static void SetMouseButtonUp(int button) { SetKeyUp(KeyCode.Mouse0 + button); }

        /// <summary>The fingers on the screen this frame.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            s_Touches.Clear();
            s_Touches.AddRange(touches);
        }

        public static void SetAcceleration(Vector3 a) { acceleration = a; }

        /// <summary>End of a frame: presses and releases become old news.</summary>
        internal static void EndFrame()
        {
            pressed.Clear();
            released.Clear();
            for (int i = s_Touches.Count - 1; i >= 0; i--)
            {
                Touch t = s_Touches[i];
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                {
                    s_Touches.RemoveAt(i);
                    continue;
                }
                t.phase = TouchPhase.Stationary;
                t.deltaPosition = Vector2.zero;
                s_Touches[i] = t;
            }
        }

        /// <summary>Nothing held, nothing touching, the mouse at the origin.</summary>
        public static void ResetAll()
        {
            held.Clear();
            pressed.Clear();
            released.Clear();
            s_Touches.Clear();
            mousePosition = Vector3.zero;
            acceleration = Vector3.zero;
        }

        // --- read by the game ---

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
        public static bool GetKey(string name) { return GetKey(KeyByName(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(KeyByName(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(KeyByName(name)); }

        /// <summary>The engine's key names: "space", "escape", "a", "1", "left", ...</summary>
        private static KeyCode KeyByName(string name)
        {
            string n = (name ?? "").Replace(" ", "");
            KeyCode k;
            if (n.Length == 1 && char.IsDigit(n[0])) return KeyCode.Alpha0 + (n[0] - '0');
            if (n == "left" || n == "right" || n == "up" || n == "down") n += "arrow";
            if (n == "enter") n = "return";
            if (n.Length > 0 && !char.IsDigit(n[0]) && Enum.TryParse(n, true, out k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        public static int touchCount { get { return s_Touches.Count; } }

        public static Touch[] touches { get { return s_Touches.ToArray(); } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_Touches.Count) throw new ArgumentException("Index out of bounds.");
            return s_Touches[index];
        }
    }
}
