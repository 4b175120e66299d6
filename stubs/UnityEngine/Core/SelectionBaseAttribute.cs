// Stand-in for Unity's SelectionBaseAttribute attribute.
using System;

namespace UnityEngine
{
    /// <summary>Marks the object picked in the scene view (no effect here).</summary>
    public class SelectionBaseAttribute : Attribute
    {
    }
}
