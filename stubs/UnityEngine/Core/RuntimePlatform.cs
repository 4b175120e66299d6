// Stand-in for Unity's RuntimePlatform: the platforms Application.platform can report here.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        WindowsPlayer = 2,
        Android = 11,
        LinuxPlayer = 13,
    }
}
