using System;
using UnityEngine;

/// <summary>Static Transform tree helpers.</summary>
public static class TransformUtil
{
    /// <summary>Depth-first search of root and its descendants for a node named nodeName; null if none.</summary>
    public static Transform FindNode(Transform root, string nodeName)
    {
        if (root.name == nodeName)
        {
            return root;
        }
        for (int i = 0; i < root.childCount; i++)
        {
            Transform found = FindNode(root.GetChild(i), nodeName);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>Visits root and its descendants depth-first; where callback returns false, that node's children are not visited.</summary>
    public static void Foreach(Transform root, Func<Transform, bool> callback)
    {
        if (!callback(root))
        {
            return;
        }
        for (int i = 0; i < root.childCount; i++)
        {
            Foreach(root.GetChild(i), callback);
        }
    }
}
