using UnityEngine;

/// <summary>Fits a UI layer to the canvas: stretched over its parent with no margins.</summary>
public class SetCanvasBounds : MonoBehaviour
{
    void Awake()
    {
        var rt = (RectTransform)transform;
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.offsetMin = Vector2.zero;
        rt.offsetMax = Vector2.zero;
    }
}
