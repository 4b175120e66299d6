// Stand-in for Unity's Camera: no rendering, only Camera.main and screen-point rays.
namespace UnityEngine
{
    /// <summary>Camera: perspective (fieldOfView, vertical, degrees) or orthographic (orthographicSize = half height).</summary>
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;

        /// <summary>First enabled camera tagged "MainCamera", else the first enabled camera.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Transform root in Engine.s_Roots)
                {
                    foreach (Camera c in root.GetComponentsInChildren<Camera>())
                    {
                        if (c.enabled && c.gameObject.activeInHierarchy)
                        {
                            if (c.tag == "MainCamera")
                            {
                                return c;
                            }
                            first = first ?? c;
                        }
                    }
                }
                return first;
            }
        }

        /// <summary>Ray through a screen point (pixels, origin bottom-left); perspective rays start at the camera.</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float aspect = (float)Screen.width / Screen.height;
            float nx = pos.x / Screen.width * 2f - 1f;
            float ny = pos.y / Screen.height * 2f - 1f;
            Quaternion rot = transform.rotation;
            if (orthographic)
            {
                Vector3 offset = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, 0f);
                return new Ray(transform.position + rot * offset, rot * Vector3.forward);
            }
            float tan = Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Ray(transform.position, rot * new Vector3(nx * tan * aspect, ny * tan, 1f));
        }
    }
}
