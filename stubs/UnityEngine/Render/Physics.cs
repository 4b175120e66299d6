// Stand-in for Unity's Physics: raycasts against the enabled colliders on active objects.
namespace UnityEngine
{
    /// <summary>Raycasts against every enabled collider on an active object; nearest hit wins.</summary>
    public class Physics
    {
        /// <summary>Every layer but Ignore Raycast (2).</summary>
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            bool found = false;
            foreach (Transform root in Engine.s_Roots)
            {
                foreach (Collider c in root.GetComponentsInChildren<Collider>())
                {
                    float d;
                    if (c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0
                        && c.Intersect(ray, out d) && d <= best)
                    {
                        best = d;
                        found = true;
                        // This stub fills only the collider, distance and point; Unity's
                        // RaycastHit also carries the surface normal.
                        hitInfo.m_Collider = c;
                        hitInfo.m_Distance = d;
                        hitInfo.m_Point = ray.GetPoint(d);
                    }
                }
            }
            return found;
        }
    }
}
