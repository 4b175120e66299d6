// Stand-in for Unity's SerializeField attribute.
using System;

namespace UnityEngine
{
    /// <summary>Marks a private field as saved with the object (prefab keys may set it).</summary>
    public sealed class SerializeField : Attribute
    {
    }
}
