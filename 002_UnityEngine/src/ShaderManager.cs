using UnityEngine;

/// <summary>Keeps the shaders of the shader bundle.</summary>
public static class ShaderManager
{
    public static void Init(Object[] assets)
    {
    }

    public static Shader Find(string name)
    {
        return null;
    }

    public static void RefreshShader(Material mat)
    {
    }
}
