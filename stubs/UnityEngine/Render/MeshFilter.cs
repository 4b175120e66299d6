// Stand-in for Unity's MeshFilter: holds the mesh a MeshRenderer would draw.
namespace UnityEngine
{
    /// <summary>Holds a mesh.</summary>
    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }
}
