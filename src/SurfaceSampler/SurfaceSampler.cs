/*
 * Scatters points uniformly over a mesh's first submesh, read as triangles. Each point is coloured
 * from a texture and, optionally, from vertex colours.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SurfaceSampler {
    public static class SurfaceSampler {
        /// <summary>
        /// count points, each triangle picked in proportion to its area and the point uniform inside it.
        /// </summary>
        public static List<SurfacePoint> Sample(Mesh mesh, int count, Texture2D texture, bool useVertexColor) {
            var vertices = mesh.vertices;
            var uvs = mesh.uv;
            var colors = mesh.colors;
            var indices = mesh.GetIndices(0);
            int n = indices.Length / 3;

            // Cumulative areas, searched with a random value in [0, total].
            var areas = new float[n];
            float total = 0f;
            for (int i = 0; i < n; i++) {
                var a = vertices[indices[i * 3]];
                total += Vector3.Cross(vertices[indices[i * 3 + 1]] - a, vertices[indices[i * 3 + 2]] - a).magnitude * 0.5f;
                areas[i] = total;
            }

            var points = new List<SurfacePoint>(count);
            for (int k = 0; k < count; k++) {
                float r = UnityEngine.Random.value * total;
                int lo = 0, hi = n - 1;
                // Finds the first triangle whose cumulative area exceeds r: areas 1 and 3 give
                // totals [1, 4], and r = 2.5 picks triangle 1.
                while (lo < hi) {
                    int mid = (lo + hi) / 2;
                    if (areas[mid] > r) {
                        hi = mid;
                    } else {
                        lo = mid + 1;
                    }
                }

                int i0 = indices[lo * 3], i1 = indices[lo * 3 + 1], i2 = indices[lo * 3 + 2];
                // The square root evens out the density; without it, points would bunch near
                // vertex i0. The three weights always sum to 1.
                float s = Mathf.Sqrt(UnityEngine.Random.value);
                float t = UnityEngine.Random.value;
                float w0 = 1f - s, w1 = s * (1f - t), w2 = s * t;

                var position = vertices[i0] * w0 + vertices[i1] * w1 + vertices[i2] * w2;
                var color = Color.white;
                if (uvs.Length > 0) {
                    var uv = uvs[i0] * w0 + uvs[i1] * w1 + uvs[i2] * w2;
                    // When the mesh has UVs, the texture is sampled bilinearly at the interpolated
                    // UV, so texture must then be non-null; without UVs the colour stays white.
                    color = texture.GetPixelBilinear(uv.x, uv.y);
                }
                if (useVertexColor && colors.Length > 0) {
                    // Vertex colours, interpolated with the same weights, tint the texture colour.
                    color *= colors[i0] * w0 + colors[i1] * w1 + colors[i2] * w2;
                }
                points.Add(new SurfacePoint(position, color));
            }
            return points;
        }
    }
}
