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
        Transform t = TransformUtil.FindNode(transform, name);
        return t == null ? null : t.gameObject;
    }
}
