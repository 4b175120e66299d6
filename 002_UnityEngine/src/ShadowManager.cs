/*
 * Keeps the scene's shadow-caster registry in a static Instance. Awake sets Instance, and
 * OnDestroy clears it only if this object is still Instance. Callers register colliders, choose
 * one main caster object and set a cast direction; this class only stores these values.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's real-time shadow casters (a component of the scene; drawing the shadow is the renderer's).
/// </summary>
public class ShadowManager : MonoBehaviour
{
    public static ShadowManager Instance;
    public float maxCastRadius;

    public List<Collider> casters { get; } = new List<Collider>();
    public GameObject mainCaster { get; private set; }
    public Vector3 castDir { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void RemoveAllCaster()
    {
        casters.Clear();
        mainCaster = null;
    }

    public void AddCaster(Collider caster)
    {
        // Duplicates are ignored, so a collider appears in casters at most once.
        if (!casters.Contains(caster))
        {
            casters.Add(caster);
        }
    }

    public void RemoveCaster(Collider caster)
    {
        casters.Remove(caster);
        // Removing the collider of the main caster also clears mainCaster.
        if (mainCaster == caster.gameObject)
        {
            mainCaster = null;
        }
    }

    public void SetMainCaster(GameObject go)
    {
        mainCaster = go;
    }

    public void SetShadowCastDir(Vector3 dir)
    {
        castDir = dir;
    }
}
