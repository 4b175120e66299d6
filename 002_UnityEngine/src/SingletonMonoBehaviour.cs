using UnityEngine;

/// <summary>MonoBehaviour singleton: Instance finds the component in the scene or creates an object with it, kept across scene loads.</summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = Object.FindObjectOfType<T>();
                if (s_Instance == null)
                {
                    s_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                DontDestroyOnLoad(s_Instance.gameObject);
            }
            return s_Instance;
        }
    }

    protected virtual void Awake()
    {
    }
}
