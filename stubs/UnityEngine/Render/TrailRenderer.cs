// Stand-in for Unity's TrailRenderer: a Renderer; nothing is drawn.
namespace UnityEngine
{
    public sealed class TrailRenderer : Renderer
    {
    }
}
