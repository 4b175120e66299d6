// Stand-in for Unity's BaseMeshEffect: a component that edits the mesh of its Graphic.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class BaseMeshEffect : UIBehaviour
    {
        /// <summary>Changes the vertices of the graphic's mesh.</summary>
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
