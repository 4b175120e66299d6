// Stand-in for Unity's UnityEngine.Rendering namespace, which the game's files name in a using-directive.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On
    }
}
