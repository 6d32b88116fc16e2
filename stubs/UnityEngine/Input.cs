// Stands in for the Unity engine: Input (keys, mouse, axes, touches set by the start through Engine).
using System.Linq;

namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Engine.up.Contains(key);
        public static bool GetMouseButton(int button) => Engine.mHeld[button];
        public static bool GetMouseButtonDown(int button) => Engine.mDown[button];
        public static bool GetMouseButtonUp(int button) => Engine.mUp[button];
        public static bool anyKeyDown => Engine.down.Count > 0 || Engine.mDown.Contains(true);
        public static Vector3 mousePosition => Engine.MousePosition;
        /// <summary>
        /// An unknown axis gives 0 here, whereas Unity throws an ArgumentException for an undefined
        /// axis.
        /// </summary>
        public static float GetAxisRaw(string axisName) => Engine.axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static int touchCount => Engine.touches.Length;
        public static Touch[] touches => (Touch[])Engine.touches.Clone();
    }
}
