// Stand-in for Unity's Shader: a named shader; Find sees only shaders that exist (created or loaded, not destroyed), else loads Resources/<name>.shader.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A shader known by name.</summary>
    public sealed class Shader : Object
    {
        static readonly List<Shader> s_All = new List<Shader>();
        static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();

        internal Shader(string name)
        {
            this.name = name;
            s_All.Add(this);
        }

        public static Shader Find(string name)
        {
            s_All.RemoveAll(s => s.m_Destroyed);
            return s_All.Find(s => s.name == name) ?? Resources.Load<Shader>(name);
        }

        /// <summary>A fixed id for a property name.</summary>
        public static int PropertyToID(string name)
        {
            if (!s_Ids.TryGetValue(name, out int id))
            {
                id = s_Ids.Count + 1;
                s_Ids[name] = id;
            }
            return id;
        }
    }
}
