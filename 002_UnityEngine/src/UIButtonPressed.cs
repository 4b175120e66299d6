/*
 * Tracks whether a pointer is both held down on this element and currently over it. IsPressed
 * turns false when a press is dragged off the element and true again when it is dragged back on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIButtonPressed : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerEnterHandler
{
    public bool isPointerDown = false;

    public bool isPointerInside = false;

    public bool IsPressed()
    {
        if (!IsActive())
            return false;
        return isPointerInside && isPointerDown;
    }

    protected override void OnDisable()
    {
        // Clearing both flags keeps a press that was active at disable time from reading as
        // pressed after the object is re-enabled.
        isPointerDown = false;
        isPointerInside = false;
        base.OnDisable();
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        isPointerDown = true;
    }
    public virtual void OnPointerUp(PointerEventData eventData)
    {
        isPointerDown = false;
    }
    public virtual void OnPointerEnter(PointerEventData eventData)
    {
        isPointerInside = true;
    }
    public virtual void OnPointerExit(PointerEventData eventData)
    {
        isPointerInside = false;
    }
}
