// Stand-in for the Unity engine (UnityEngine): Input as set by Host for the next frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        class State
        {
            public bool down;
            public bool up;
            public KeyCode keyUp;
        }

        static readonly Queue<State> queued = new Queue<State>();
        static State current = new State();
        static readonly List<Vector3> positions = new List<Vector3>();

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// This is 1 only on the frame a tap goes down, driven by the simulated mouse press, while
        /// Unity counts real touches on every frame a finger stays down.
        /// </summary>
        public static int touchCount { get { return current.down ? 1 : 0; } }

        public static bool GetMouseButtonDown(int button) { return button == 0 && current.down; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && current.up; }

        public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && current.keyUp == key; }

        public static void ResetInputAxes() { current = new State(); }

        internal static void Press(Vector3 position)
        {
            queued.Enqueue(new State { down = true });
            queued.Enqueue(new State { up = true });
            positions.Add(position);
        }

        internal static void PressKey(KeyCode key)
        {
            if (queued.Count == 0)
                queued.Enqueue(new State());
            queued.Peek().keyUp = key;
        }

        internal static void NextFrame()
        {
            current = queued.Count > 0 ? queued.Dequeue() : new State();
            if (current.down)
            {
                mousePosition = positions[0];
                positions.RemoveAt(0);
            }
        }

        internal static void Clear()
        {
            queued.Clear();
            positions.Clear();
            current = new State();
            mousePosition = Vector3.zero;
        }
    }
}
