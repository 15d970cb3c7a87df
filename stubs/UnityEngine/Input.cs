// Stand-in for the Unity engine's input: keys, named buttons and axes, touches and tilt, all set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keys, buttons, axes, touches and tilt come only from host calls. Unlike Unity's, these
    /// KeyCode values are not key codes: Space is 1, not 32.
    /// </summary>
    public enum KeyCode
    {
        None, Space, Return, Escape, UpArrow, DownArrow, LeftArrow, RightArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public int fingerId;
    }

    public static class Input
    {
        // Held, pressed this frame and released this frame, by key or button name.
        static readonly HashSet<object> held = new HashSet<object>();
        static readonly HashSet<object> pressed = new HashSet<object>();
        static readonly HashSet<object> released = new HashSet<object>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly List<Touch> touchList = new List<Touch>();

        public static Vector3 acceleration;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
        public static bool GetButton(string name) { return held.Contains(name); }
        public static bool GetButtonDown(string name) { return pressed.Contains(name); }
        public static bool GetButtonUp(string name) { return released.Contains(name); }
        /// <summary>
        /// A name that was never set reads 0 or false here, while Unity throws for an axis or
        /// button not set up in its input settings.
        /// </summary>
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch GetTouch(int index) { return touchList[index]; }

        public static void SetKey(KeyCode key, bool down) { Set(key, down); }
        public static void SetButton(string name, bool down) { Set(name, down); }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        // A touch that begins in the next frame and is gone after it.
        public static void AddTouch(Vector2 position)
        {
            touchList.Add(new Touch { position = position, phase = TouchPhase.Began, fingerId = touchList.Count });
        }

        static void Set(object id, bool down)
        {
            if (down && held.Add(id)) pressed.Add(id);
            else if (!down && held.Remove(id)) released.Add(id);
        }

        internal static void EndFrame()
        {
            pressed.Clear();
            released.Clear();
            touchList.Clear();
        }

        public static void ResetAll()
        {
            EndFrame();
            held.Clear();
            axes.Clear();
            acceleration = Vector3.zero;
        }
    }
}
