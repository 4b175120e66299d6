// Stand-in for Unity's LineRenderer: a Renderer; nothing is drawn.
namespace UnityEngine
{
    public sealed class LineRenderer : Renderer
    {
    }
}
