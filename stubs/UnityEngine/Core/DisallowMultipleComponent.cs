// Stand-in for Unity's DisallowMultipleComponent attribute.
using System;

namespace UnityEngine
{
    /// <summary>Allows one such component a GameObject (no effect here).</summary>
    public sealed class DisallowMultipleComponent : Attribute
    {
    }
}
