// Stand-in for Unity's VertexHelper: the vertices and triangle indices of a UI mesh being built.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        private readonly List<UIVertex> m_Verts = new List<UIVertex>();
        private readonly List<int> m_Indices = new List<int>();

        public void Clear()
        {
            m_Verts.Clear();
            m_Indices.Clear();
        }

        /// <summary>Fills stream with one vertex per triangle corner (three per triangle).</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (var i in m_Indices)
            {
                stream.Add(m_Verts[i]);
            }
        }

        /// <summary>Appends a triangle stream: every three vertices make a triangle.</summary>
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            foreach (var v in verts)
            {
                m_Indices.Add(m_Verts.Count);
                m_Verts.Add(v);
            }
        }
    }
}
