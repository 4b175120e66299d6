using UnityEngine;

/// <summary>Click listener attached to a GameObject.</summary>
public class EventTriggerListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate OnClick;

    public static EventTriggerListener Get(GameObject go)
    {
        return null;
    }
}
