using System.Collections.Generic;
using UnityEngine;

/// <summary>Keeps the shaders of the shader bundle.</summary>
public static class ShaderManager
{
    static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

    /// <summary>Keeps the shaders among the assets, by name.</summary>
    public static void Init(Object[] assets)
    {
        foreach (Object asset in assets)
        {
            if (asset is Shader shader)
            {
                s_Shaders[shader.name] = shader;
            }
        }
    }

    /// <summary>The kept shader of that name, else Shader.Find.</summary>
    public static Shader Find(string name)
    {
        return s_Shaders.TryGetValue(name, out Shader shader) && shader != null ? shader : Shader.Find(name);
    }

    /// <summary>Gives the material the shader found by its shader's name (kept if none is found).</summary>
    public static void RefreshShader(Material mat)
    {
        if (mat != null)
        {
            Shader shader = Find(mat.shader.name);
            if (shader != null)
            {
                mat.shader = shader;
            }
        }
    }
}
