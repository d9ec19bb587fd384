// Stand-in for UnityEngine.Input: one finger (also seen as the mouse), set by host/ between frames.
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None = 0, Escape = 27, Home = 278, Menu = 319 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition => InputState.position;
        public static bool GetMouseButton(int button) => button == 0 && InputState.held;
        public static bool GetMouseButtonDown(int button) => button == 0 && InputState.pressedThisFrame;
        public static bool GetMouseButtonUp(int button) => button == 0 && InputState.releasedThisFrame;
        public static int touchCount => InputState.held || InputState.releasedThisFrame ? 1 : 0;
        public static Touch GetTouch(int index)
        {
            if (index != 0 || touchCount == 0) throw new System.ArgumentException("Index out of bounds.");
            var phase = InputState.pressedThisFrame ? TouchPhase.Began : InputState.releasedThisFrame ? TouchPhase.Ended
                : InputState.delta.sqrMagnitude > 0 ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { fingerId = 0, position = InputState.position, deltaPosition = InputState.delta, phase = phase };
        }
        public static bool GetKey(KeyCode key) => InputState.keys.Contains(key);
        /// <summary>
        /// This stub uses the same test as GetKey, so a queued key reads as down for exactly one
        /// frame, unlike Unity, where GetKey stays true for as long as the key is held.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => InputState.keys.Contains(key);
        public static float GetAxis(string axisName)
        {
            if (!InputState.held) return 0f;
            if (axisName == "Mouse X") return InputState.delta.x * 0.1f;
            if (axisName == "Mouse Y") return InputState.delta.y * 0.1f;
            return 0f;
        }
    }
}

namespace StandIn
{
    /// <summary>The pointer and keys as host/ sets them; Input reads the frame's view of it.</summary>
    public static class InputState
    {
        /// <summary>Set by host/: is the finger down, and where (screen pixels).</summary>
        public static bool down;
        public static UnityEngine.Vector2 target;
        public static readonly HashSet<UnityEngine.KeyCode> pendingKeys = new HashSet<UnityEngine.KeyCode>();

        internal static bool held, pressedThisFrame, releasedThisFrame;
        internal static UnityEngine.Vector2 position, delta;
        internal static readonly HashSet<UnityEngine.KeyCode> keys = new HashSet<UnityEngine.KeyCode>();

        static InputState() { Engine.ResetSubsystems += () => { down = held = pressedThisFrame = releasedThisFrame = false; pendingKeys.Clear(); keys.Clear(); }; }

        internal static void BeginFrame()
        {
            pressedThisFrame = down && !held;
            releasedThisFrame = !down && held;
            delta = target - position;
            position = target;
            held = down;
            keys.Clear();
            foreach (var k in pendingKeys) keys.Add(k);
            pendingKeys.Clear();
        }
    }
}
