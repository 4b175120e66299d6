using UnityEngine;

/// <summary>Gives a UI prefab's named parts: the first node of that name, itself included, depth first.</summary>
public class PropsProxy : MonoBehaviour
{
    public T Get<T>(string name) where T : Component
    {
        GameObject go = GetGameObject(name);
        return go == null ? null : go.GetComponent<T>();
    }

    public GameObject GetGameObject(string name)
    {
        Transform t = Find(transform, name);
        return t == null ? null : t.gameObject;
    }

    static Transform Find(Transform t, string name)
    {
        if (t.name == name)
        {
            return t;
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Transform found = Find(t.GetChild(i), name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
