// Stand-in for Unity's Screen: the display size, set with SetResolution.
namespace UnityEngine
{
    /// <summary>Screen size in pixels.</summary>
    public sealed class Screen
    {
        public static int width { get; private set; } = 1920;

        public static int height { get; private set; } = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
