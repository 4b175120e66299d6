// Stand-in for Unity's Collider: base of the colliders that Physics.Raycast tests.
namespace UnityEngine
{
    /// <summary>Base collider (Physics.Raycast tests the enabled ones on active objects).</summary>
    public class Collider : Component
    {
        private bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        /// <summary>Distance along the (normalized) ray to the first surface hit, or false.</summary>
        internal virtual bool Intersect(Ray ray, out float distance)
        {
            distance = 0f;
            return false;
        }
    }
}
