// Stand-in for Unity's RaycastHit: what Physics.Raycast found.
namespace UnityEngine
{
    /// <summary>Result of a raycast: hit point, distance along the ray and the collider hit.</summary>
    public struct RaycastHit
    {
        internal Vector3 m_Point;
        internal float m_Distance;
        internal Collider m_Collider;

        public Vector3 point { get { return m_Point; } }
        public float distance { get { return m_Distance; } }
        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
    }
}
