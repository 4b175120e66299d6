using UnityEngine;

/// <summary>
/// Real-time shadow casters of the scene.
/// </summary>
public class ShadowManager
{
    public static ShadowManager Instance;
    public float maxCastRadius;

    public void RemoveAllCaster()
    {
    }

    public void AddCaster(Collider caster)
    {
    }

    public void RemoveCaster(Collider caster)
    {
    }

    public void SetMainCaster(GameObject go)
    {
    }

    public void SetShadowCastDir(Vector3 dir)
    {
    }
}
