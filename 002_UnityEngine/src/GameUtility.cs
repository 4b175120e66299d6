using System;
using UnityEngine;

/// <summary>Static GameObject helpers.</summary>
public static class GameUtility
{
    /// <summary>Returns false to leave a transform (and its children) out of SetLayer.</summary>
    public delegate bool CheckLayer(Transform trans, int layer);

    /// <summary>Calls SetActive only when activeSelf differs.</summary>
    public static void SetActiveSelf(GameObject go, bool active)
    {
        if (go.activeSelf != active)
        {
            go.SetActive(active);
        }
    }

    public static void SetActive(GameObject go, bool active)
    {
        SetActiveSelf(go, active);
    }

    /// <summary>Parents child under parent, takes its layer and, if asked, resets the local transform.</summary>
    public static void AddChild(GameObject parent, GameObject child, bool resetTransform)
    {
        Transform t = child.transform;
        t.SetParent(parent.transform);
        if (resetTransform)
        {
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
        }
        child.layer = parent.layer;
    }

    /// <summary>Signed angle in degrees from one direction to another around the Y axis.</summary>
    public static float GetAngle(Vector3 from, Vector3 to)
    {
        float angle = (MathF.Atan2(to.x, to.z) - MathF.Atan2(from.x, from.z)) * 180f / MathF.PI;
        if (angle > 180f)
        {
            angle -= 360f;
        }
        else if (angle < -180f)
        {
            angle += 360f;
        }
        return angle;
    }

    /// <summary>Sets the layer on go and, if recursive, its descendants; a transform that check rejects is skipped with its subtree.</summary>
    public static void SetLayer(GameObject go, int layer, bool recursive, CheckLayer check)
    {
        TransformUtil.Foreach(go.transform, t =>
        {
            if (check != null && !check(t, layer))
            {
                return false;
            }
            t.gameObject.layer = layer;
            return recursive;
        });
    }
}
