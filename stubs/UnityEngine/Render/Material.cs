// Stand-in for Unity's Material: a shader plus keywords and named float/colour properties (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Shader, main texture, keywords and properties by name or Shader.PropertyToID id.
    /// HasProperty is true for properties set on it or on the material it was copied from.</summary>
    public class Material : Object
    {
        private readonly Dictionary<int, object> m_Properties = new Dictionary<int, object>();
        private readonly HashSet<string> m_Keywords = new HashSet<string>();

        /// <summary>The renderer this copy was made for (see Renderer.material).</summary>
        internal Renderer m_Owner;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            mainTexture = source.mainTexture;
            m_Properties = new Dictionary<int, object>(source.m_Properties);
            m_Keywords = new HashSet<string>(source.m_Keywords);
        }

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }

        public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return m_Keywords.Contains(keyword); }

        public bool HasProperty(string name) { return HasProperty(Shader.PropertyToID(name)); }
        public bool HasProperty(int nameID) { return m_Properties.ContainsKey(nameID); }

        public void SetFloat(string name, float value) { SetFloat(Shader.PropertyToID(name), value); }
        public void SetFloat(int nameID, float value) { m_Properties[nameID] = value; }
        public float GetFloat(string name) { return GetFloat(Shader.PropertyToID(name)); }

        public float GetFloat(int nameID)
        {
            object v;
            return m_Properties.TryGetValue(nameID, out v) && v is float ? (float)v : 0f;
        }

        public void SetColor(string name, Color value) { SetColor(Shader.PropertyToID(name), value); }
        public void SetColor(int nameID, Color value) { m_Properties[nameID] = value; }
        public Color GetColor(string name) { return GetColor(Shader.PropertyToID(name)); }

        public Color GetColor(int nameID)
        {
            object v;
            return m_Properties.TryGetValue(nameID, out v) && v is Color ? (Color)v : new Color(0f, 0f, 0f, 0f);
        }
    }
}
