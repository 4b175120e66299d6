using UnityEngine;

/// <summary>Carries the button callback type.</summary>
public class UButton
{
    public delegate void VoidDelegate(GameObject go);
}
