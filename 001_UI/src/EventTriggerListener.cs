/*
 * Hooks pointer clicks on a GameObject: Get returns the object's one listener component, adding it
 * when absent, and each click calls OnClick with that object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>Click listener attached to a GameObject.</summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate OnClick;

    /// <summary>The object's listener, added on first use.</summary>
    public static EventTriggerListener Get(GameObject go)
    {
        var listener = go.GetComponent<EventTriggerListener>();
        // Reusing the existing component means repeated Get calls share one OnClick.
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnClick?.Invoke(gameObject);
    }
}
