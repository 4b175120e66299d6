// Stand-in for Unity's HideInInspector attribute.
using System;

namespace UnityEngine
{
    /// <summary>Hides a field in the inspector (no effect here).</summary>
    public class HideInInspector : Attribute
    {
    }
}
