using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steps a float material property toward an end value each frame.
/// </summary>
public class MaterialUpdateMgr
{
    /// <summary>
    /// Handle of one running property update.
    /// </summary>
    public class MaterialProperties
    {
    }

    public MaterialProperties BeginUpdateProperty(List<Material> materials, string propertyName, float value, float step, float endValue, Action onEnd)
    {
        return null;
    }

    public void Update(float dt)
    {
    }

    public void Clear()
    {
    }
}
