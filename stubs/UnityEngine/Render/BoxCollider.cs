// Stand-in for Unity's BoxCollider: a box (center, size in local space) hit by Physics.Raycast.
namespace UnityEngine
{
    /// <summary>Box collider; tested in the transform's rotated frame, scaled by the product of local scales.</summary>
    public sealed class BoxCollider : Collider
    {
        private Vector3 m_Center = Vector3.zero;
        private Vector3 m_Size = Vector3.one;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }

        internal override bool Intersect(Ray ray, out float distance)
        {
            distance = 0f;
            Transform t = transform;
            Vector3 scale = Vector3.one;
            for (Transform p = t; p != null; p = p.parent)
            {
                scale = Vector3.Scale(scale, p.localScale);
            }
            Quaternion inv = Quaternion.Inverse(t.rotation);
            Vector3 o = inv * (ray.origin - t.position) - Vector3.Scale(m_Center, scale);
            Vector3 d = inv * ray.direction;
            Vector3 h = Vector3.Scale(m_Size, scale) * 0.5f;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            if (!Slab(o.x, d.x, Mathf.Abs(h.x), ref near, ref far) || !Slab(o.y, d.y, Mathf.Abs(h.y), ref near, ref far)
                || !Slab(o.z, d.z, Mathf.Abs(h.z), ref near, ref far))
            {
                return false;
            }
            // A ray starting inside the box does not hit it (as in Unity).
            if (near < 0f)
            {
                return false;
            }
            distance = near;
            return true;
        }

        private static bool Slab(float o, float d, float h, ref float near, ref float far)
        {
            if (Mathf.Abs(d) < 1e-8f)
            {
                return o >= -h && o <= h;
            }
            float t1 = (-h - o) / d, t2 = (h - o) / d;
            near = Mathf.Max(near, Mathf.Min(t1, t2));
            far = Mathf.Min(far, Mathf.Max(t1, t2));
            return near <= far;
        }
    }
}
