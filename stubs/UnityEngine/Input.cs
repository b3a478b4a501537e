// Stand-in for the Unity engine: Input, the mouse and keys as the host sets them.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static List<int> releasedNextFrame = new List<int>();
        static List<int> releasedThisFrame = new List<int>();
        static List<KeyCode> pressedNextFrame = new List<KeyCode>();
        static List<KeyCode> pressedThisFrame = new List<KeyCode>();

        // Where the mouse is, in screen pixels; set by the host.
        public static Vector3 mousePosition;

        public static bool GetMouseButtonUp(int button) => releasedThisFrame.Contains(button);

        // The host's side: the button counts as released during the next frame only.
        public static void ReleaseMouseButton(int button) { releasedNextFrame.Add(button); }

        public static bool GetKeyDown(KeyCode key) => pressedThisFrame.Contains(key);

        // The host's side: the key counts as pressed during the next frame only.
        public static void PressKey(KeyCode key) { pressedNextFrame.Add(key); }

        internal static void BeginFrame()
        {
            releasedThisFrame.AddRange(releasedNextFrame);
            releasedNextFrame.Clear();
            pressedThisFrame.AddRange(pressedNextFrame);
            pressedNextFrame.Clear();
        }

        internal static void EndFrame()
        {
            releasedThisFrame.Clear();
            pressedThisFrame.Clear();
        }

        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            releasedNextFrame.Clear();
            releasedThisFrame.Clear();
            pressedNextFrame.Clear();
            pressedThisFrame.Clear();
        }
    }

    public enum KeyCode { Escape = 27 }
}
