using UnityEngine;

/// <summary>Fits a UI layer to the canvas bounds.</summary>
public class SetCanvasBounds : MonoBehaviour
{
}
