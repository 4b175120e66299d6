using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A ghost-shadow afterimage of a unit; every existing one is known so they can be cleared at once.
/// </summary>
public class GhostItem : MonoBehaviour
{
    static readonly List<GhostItem> s_Items = new List<GhostItem>();

    void Awake()
    {
        s_Items.Add(this);
    }

    void OnDestroy()
    {
        s_Items.Remove(this);
    }

    /// <summary>Destroys every afterimage.</summary>
    public static void ClearAll()
    {
        foreach (GhostItem item in s_Items.ToArray())
        {
            Destroy(item.gameObject);
        }
        s_Items.Clear();
    }
}
