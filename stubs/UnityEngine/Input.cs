// Stand-in for the Unity engine: touches and keys, set by the host (EngineHost.Touch, PressKey)
// for the next frame. The mouse is simulated from the first touch, as on a phone.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode
    {
        None = 0, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static List<Touch> pendingTouches = new List<Touch>();
        internal static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        static List<Touch> touches = new List<Touch>();
        static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        internal static void NextFrame()
        {
            touches = pendingTouches;
            keys = pendingKeys;
            if (touches.Count > 0) mousePosition = touches[0].position;
            pendingTouches = new List<Touch>();
            pendingKeys = new HashSet<KeyCode>();
        }

        public static Vector3 mousePosition { get; private set; }

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        /// <summary>
        /// Only button 0 can report a press here, taken from the first touch; Unity also reports
        /// buttons 1 and 2 from a real mouse.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && touches.Count > 0 && touches[0].phase == TouchPhase.Began;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && touches.Count > 0 && touches[0].phase != TouchPhase.Ended && touches[0].phase != TouchPhase.Canceled;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && touches.Count > 0 && (touches[0].phase == TouchPhase.Ended || touches[0].phase == TouchPhase.Canceled);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }
    }
}
