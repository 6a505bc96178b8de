// Stand-in for the engine's Input and KeyCode, fed by the player program instead of a keyboard.
using System.Collections.Generic;

namespace UnityEngine
{
    // The engine's numbers for the keys the game reads; Mouse0..2 are the mouse buttons.
    public enum KeyCode
    {
        Tab = 9,
        Space = 32,
        A = 97,
        D = 100,
        F = 102,
        H = 104,
        K = 107,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        W = 119,
        Keypad0 = 256,
        Keypad1 = 257,
        Keypad2 = 258,
        Keypad3 = 259,
        Keypad4 = 260,
        Keypad5 = 261,
        Keypad6 = 262,
        Keypad7 = 263,
        Keypad8 = 264,
        Keypad9 = 265,
        F5 = 286,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }

    // A pressed key (or mouse button) is "down" during the first frame Engine.Step runs after
    // PressKey, and held (GetKey) for the given number of frames.
    public static class Input
    {
        private static readonly Dictionary<KeyCode, int> framesLeft = new Dictionary<KeyCode, int>();
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        // The pointer; Camera.ScreenPointToRay maps (x, y) to the field point (x, 0, y).
        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) => framesLeft.ContainsKey(key) && !pressed.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);

        // For the player: press a key for one frame, or hold it for several.
        public static void PressKey(KeyCode key, int frames = 1)
        {
            if (!framesLeft.ContainsKey(key))
            {
                pressed.Add(key);
            }
            framesLeft[key] = System.Math.Max(1, frames);
        }

        // For the player: click mouse button 0 (left), 1 (right) or 2 (middle) for one frame.
        public static void ClickMouse(int button) => PressKey(KeyCode.Mouse0 + button);

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
            foreach (KeyCode k in new List<KeyCode>(framesLeft.Keys))
            {
                if (--framesLeft[k] <= 0)
                {
                    framesLeft.Remove(k);
                }
            }
        }

        internal static void Reset()
        {
            framesLeft.Clear();
            pressed.Clear();
            down.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }
}
