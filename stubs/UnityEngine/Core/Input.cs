// Stand-in for UnityEngine.Input (Unity can't be had here): the keys and the touch that the start
// feeds in through Engine.Key and Engine.Tap, held for the frame in which they happen, and the
// pointer that Engine.Swipe holds down and moves over several frames.
namespace UnityEngine
{
    using System.Collections.Generic;

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase { get; internal set; }

        public Vector2 position { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static bool pointerHeld;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && pointerHeld;
        }

        public static int touchCount
        {
            get { return pointerHeld ? 1 : 0; }
        }

        public static Touch[] touches
        {
            get
            {
                if (!pointerHeld)
                {
                    return new Touch[0];
                }

                Touch touch = new Touch();
                touch.phase = TouchPhase.Began;
                touch.position = mousePosition;
                return new[] { touch };
            }
        }

        internal static void Reset()
        {
            keysDown.Clear();
            keysUp.Clear();
            pointerHeld = false;
            mousePosition = Vector3.zero;
        }
    }
}
