// Stand-in for UnityEngine.Input: reads the touches and keys that the host gives in place of a
// device (Stubs.Host.Touches, Stubs.Host.ReleaseKey).
using System.Collections.Generic;
using Stubs;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Moved = 1,
        Stationary = 2,
    }

    public enum KeyCode
    {
        Escape = 27,
        A = 97,
    }

    public struct Touch
    {
        public Vector2 position { get; set; }

        public Vector2 deltaPosition { get; set; }

        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static int touchCount
        {
            get { return Host.Touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return Host.Touches[index];
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }
    }
}
