// Stand-in for Unity's Input: the mouse, set by the host with Input.SetMouse (stand-in host API).
namespace UnityEngine
{
    /// <summary>Mouse state; only the left button (0) exists.</summary>
    public class Input
    {
        private static Vector3 s_MousePosition;
        private static bool s_Held;
        private static int s_DownFrame = -1;

        /// <summary>Host API (not Unity): sets the pointer position in pixels and whether the left button is held.
        /// A press is reported by GetMouseButtonDown in the next frame (Time.frameCount + 1).</summary>
        public static void SetMouse(Vector3 position, bool leftButtonHeld)
        {
            s_MousePosition = position;
            if (leftButtonHeld && !s_Held)
            {
                s_DownFrame = Time.frameCount + 1;
            }
            s_Held = leftButtonHeld;
        }

        /// <summary>Released button at (0, 0, 0); for Engine.Clear.</summary>
        internal static void Reset()
        {
            s_MousePosition = Vector3.zero;
            s_Held = false;
            s_DownFrame = -1;
        }

        public static Vector3 mousePosition { get { return s_MousePosition; } }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_Held;
        }

        /// <summary>True only in the first frame in which the button is held after being up.</summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_Held && Time.frameCount == s_DownFrame;
        }
    }
}
