// Stand-in for Unity's ExecuteInEditMode attribute.
using System;

namespace UnityEngine
{
    /// <summary>Lets a script run in the editor (no effect here).</summary>
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
