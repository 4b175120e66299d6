// Stand-in for Unity's RequireComponent attribute: AddComponent adds the required component first.
using System;

namespace UnityEngine
{
    /// <summary>The required component is added with this one when missing.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type;

        public RequireComponent(Type requiredComponent)
        {
            m_Type = requiredComponent;
        }
    }
}
