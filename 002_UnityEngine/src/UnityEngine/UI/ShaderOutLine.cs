/*
 * A UI mesh effect that stores, in the tangent of every vertex, two UV corners of the quad the
 * vertex belongs to, so the material's shader can read each quad's UV rectangle.
 */
using System.Collections.Generic;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Effects/OutLineMaterial")]
    public class ShaderOutLine : BaseMeshEffect
    {

        /// <summary>
        /// One shared static buffer is reused by every instance on each rebuild.
        /// </summary>
        static List<UIVertex> output = new List<UIVertex>();

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive())
                return;

            // The stream lists triangles, six vertices per quad, two triangles each.
            vh.GetUIVertexStream(output);
            int count = output.Count;
            for (int i = 0; i < count; i += 6)
            {
                // Stops before a trailing group that has too few vertices for a quad.
                if (i + 3 >= count)
                {
                    break;
                }
                var vert0 = output[i];
                var vert1 = output[i + 1];
                var vert2 = output[i + 2];

                var vert3 = output[i + 3];
                var vert4 = output[i + 4];
                var vert5 = output[i + 5];

                // Vertices 0 and 3 are taken as opposite corners and swapped if needed, so the
                // tangent is (u, v) of the corner with the smaller u followed by (u, v) of the
                // other corner.
                Vector2 uv0 = vert0.uv0;
                Vector2 uv3 = vert3.uv0;
                if (uv0.x > uv3.x)
                {
                    uv0 = vert3.uv0;
                    uv3 = vert0.uv0;
                }
                Vector4 ts = new Vector4(uv0.x, uv0.y, uv3.x, uv3.y);
                vert0.tangent = ts;
                vert1.tangent = ts;
                vert2.tangent = ts;

                vert3.tangent = ts;
                vert4.tangent = ts;
                vert5.tangent = ts;

                output[i] = vert0;
                output[i + 1] = vert1;
                output[i + 2] = vert2;
                output[i + 3] = vert3;
                output[i + 4] = vert4;
                output[i + 5] = vert5;

            }
            // The mesh is rebuilt from the edited stream, replacing the original vertices.
            vh.Clear();
            vh.AddUIVertexTriangleStream(output);
        }
    }
}
