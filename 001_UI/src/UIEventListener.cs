using UnityEngine.EventSystems;

/// <summary>Carries the UI event callback types.</summary>
public class UIEventListener
{
    public delegate void VoidDelegate();
    public delegate void PointerDelegate(PointerEventData eventData);
}
