using UnityEngine;

/// <summary>Gives a UI prefab's named parts.</summary>
public class PropsProxy : MonoBehaviour
{
    public T Get<T>(string name) where T : Component
    {
        return null;
    }

    public GameObject GetGameObject(string name)
    {
        return null;
    }
}
