using UnityEngine.EventSystems;

/// <summary>Carries the tooltip pointer callback type.</summary>
public class ToolTipEventListener
{
    public delegate void PointerDelegate(PointerEventData eventData);
}
