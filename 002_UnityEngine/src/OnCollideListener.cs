using UnityEngine;

/// <summary>Carries the collision callback type.</summary>
public class OnCollideListener
{
    public delegate void OnColliderTriggerEnter(Collider other);
}
