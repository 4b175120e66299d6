// Stand-in for Unity's Renderer: material slots, with per-renderer material copies made on first access.
namespace UnityEngine
{
    /// <summary>Renderer material slots. Reading material/materials replaces each shared material
    /// by a copy owned by this renderer (once), as Unity does; sharedMaterial(s) never copy.</summary>
    public class Renderer : Component
    {
        private Material[] m_Materials = new Material[0];

        private Material Own(int i)
        {
            Material m = m_Materials[i];
            if (m != null && m.m_Owner != this)
            {
                Material copy = new Material(m);
                copy.name = m.name + " (Instance)";
                copy.m_Owner = this;
                m_Materials = (Material[])m_Materials.Clone();
                m_Materials[i] = copy;
                return copy;
            }
            return m;
        }

        public Material material
        {
            get { return m_Materials.Length > 0 ? Own(0) : null; }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < m_Materials.Length; i++)
                {
                    Own(i);
                }
                return (Material[])m_Materials.Clone();
            }
            set { sharedMaterials = value; }
        }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { m_Materials = new Material[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }
    }
}
