// Stand-in for Unity's Animator: parameters and a clip-less current state whose time runs with the game.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Animator without clips: SetTrigger, or SetInteger with a changed value, starts a new 1-second state
    /// at time 0; its normalizedTime advances by Time.deltaTime * speed every frame.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
        private float m_StateTime;

        /// <summary>The controller's parameter names, as a prefab lists them.</summary>
        public string[] parameterNames;

        public float speed { get; set; } = 1f;

        /// <summary>The controller's parameters: in the stand-in, the listed names and every parameter set so far.</summary>
        public AnimatorControllerParameter[] parameters
        {
            get
            {
                var list = new List<AnimatorControllerParameter>();
                var names = new HashSet<string>(m_Parameters.Keys);
                names.UnionWith(parameterNames ?? new string[0]);
                foreach (string key in names)
                {
                    list.Add(new AnimatorControllerParameter { name = key });
                }
                return list.ToArray();
            }
        }

        private void Update()
        {
            m_StateTime += Time.deltaTime * speed;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.m_NormalizedTime = m_StateTime;
            return info;
        }

        public void SetTrigger(string name)
        {
            m_Parameters[name] = true;
            m_StateTime = 0f;
        }

        public void SetInteger(string name, int value)
        {
            if (GetInteger(name) != value)
            {
                m_StateTime = 0f;
            }
            m_Parameters[name] = value;
        }

        public int GetInteger(string name)
        {
            object v;
            return m_Parameters.TryGetValue(name, out v) && v is int ? (int)v : 0;
        }

        public void SetFloat(string name, float value) { m_Parameters[name] = value; }

        public float GetFloat(string name)
        {
            object v;
            return m_Parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f;
        }
    }
}
