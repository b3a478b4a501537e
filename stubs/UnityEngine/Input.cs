// Stand-in for the Unity engine: Input, the mouse as the host sets it.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static List<int> releasedNextFrame = new List<int>();
        static List<int> releasedThisFrame = new List<int>();

        // Where the mouse is, in screen pixels; set by the host.
        public static Vector3 mousePosition;

        public static bool GetMouseButtonUp(int button) => releasedThisFrame.Contains(button);

        // The host's side: the button counts as released during the next frame only.
        public static void ReleaseMouseButton(int button) { releasedNextFrame.Add(button); }

        internal static void BeginFrame()
        {
            releasedThisFrame.AddRange(releasedNextFrame);
            releasedNextFrame.Clear();
        }

        internal static void EndFrame() { releasedThisFrame.Clear(); }

        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            releasedNextFrame.Clear();
            releasedThisFrame.Clear();
        }
    }
}
