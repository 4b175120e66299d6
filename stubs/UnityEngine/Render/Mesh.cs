// Stand-in for Unity's Mesh: vertex data arrays kept as given, bounds computed on request.
namespace UnityEngine
{
    /// <summary>Mesh data; nothing is drawn.</summary>
    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private Color[] m_Colors = new Color[0];
        private Vector2[] m_Uv = new Vector2[0];
        private Vector2[] m_Uv2 = new Vector2[0];
        private int[] m_Triangles = new int[0];

        public Mesh()
        {
        }

        /// <summary>
        /// Getters return the stored array, unlike Unity, which returns a copy, so editing it here
        /// changes the mesh.
        /// </summary>
        public Vector3[] vertices { get { return m_Vertices; } set { m_Vertices = value ?? new Vector3[0]; } }
        public Color[] colors { get { return m_Colors; } set { m_Colors = value ?? new Color[0]; } }
        public Vector2[] uv { get { return m_Uv; } set { m_Uv = value ?? new Vector2[0]; } }
        public Vector2[] uv2 { get { return m_Uv2; } set { m_Uv2 = value ?? new Vector2[0]; } }
        /// <summary>
        /// Bounds stay unchanged here, unlike Unity, which recalculates them when triangles are
        /// set.
        /// </summary>
        public int[] triangles { get { return m_Triangles; } set { m_Triangles = value ?? new int[0]; } }
        public Bounds bounds { get; set; }

        /// <summary>Empties every array and the bounds.</summary>
        public void Clear()
        {
            m_Vertices = new Vector3[0];
            m_Colors = new Color[0];
            m_Uv = new Vector2[0];
            m_Uv2 = new Vector2[0];
            m_Triangles = new int[0];
            bounds = new Bounds();
        }

        /// <summary>Bounds become the smallest box holding every vertex.</summary>
        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0)
            {
                bounds = new Bounds();
                return;
            }
            Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
            foreach (Vector3 v in m_Vertices)
            {
                b.Encapsulate(v);
            }
            bounds = b;
        }
    }
}
