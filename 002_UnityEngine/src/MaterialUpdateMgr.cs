using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a float material property to a value and back over time.
/// </summary>
public class MaterialUpdateMgr
{
    /// <summary>
    /// Handle of one running property update.
    /// </summary>
    public class MaterialProperties
    {
        internal List<Material> materials;
        internal float[] from;
        internal int id;
        internal float value;
        internal float toTime;
        internal float backTime;
        internal float time;
        internal Action onEnd;
    }

    private readonly List<MaterialProperties> m_Running = new List<MaterialProperties>();

    /// <summary>Moves propertyName on every material to value over toTime, then back to where it was
    /// over backTime (a negative backTime keeps value), then calls onEnd.</summary>
    public MaterialProperties BeginUpdateProperty(List<Material> materials, string propertyName, float value, float toTime, float backTime, Action onEnd)
    {
        var p = new MaterialProperties();
        p.materials = new List<Material>(materials);
        p.id = Shader.PropertyToID(propertyName);
        p.from = p.materials.ConvertAll(m => m.GetFloat(p.id)).ToArray();
        p.value = value;
        p.toTime = toTime;
        p.backTime = backTime;
        p.onEnd = onEnd;
        m_Running.Add(p);
        return p;
    }

    public void Update(float dt)
    {
        foreach (MaterialProperties p in m_Running.ToArray())
        {
            p.time += dt;
            float back = p.time - p.toTime;
            bool done = back >= 0 && (p.backTime < 0 || back >= p.backTime);
            for (int i = 0; i < p.materials.Count; i++)
            {
                float v;
                if (back < 0)
                {
                    v = p.from[i] + (p.value - p.from[i]) * p.time / p.toTime;
                }
                else if (p.backTime < 0)
                {
                    v = p.value;
                }
                else
                {
                    v = done ? p.from[i] : p.value + (p.from[i] - p.value) * back / p.backTime;
                }
                p.materials[i].SetFloat(p.id, v);
            }
            if (done)
            {
                m_Running.Remove(p);
                if (p.onEnd != null)
                {
                    p.onEnd();
                }
            }
        }
    }

    /// <summary>Drops every running update where it is, without calling onEnd.</summary>
    public void Clear()
    {
        m_Running.Clear();
    }
}
