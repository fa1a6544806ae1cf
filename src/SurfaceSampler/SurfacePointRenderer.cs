/*
 * Draws a set of surface points as GPU points. Setup converts the sampled points into Point
 * structs, uploads them to a compute buffer and binds it in a property block. Each Update then
 * passes the transform, point size and alpha and issues one procedural draw of buffer.count
 * points. Nothing is drawn until Setup has run, and the buffer is released on re-setup and on
 * destroy.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Rendering;

namespace SurfaceSampler {
    public class SurfacePointRenderer : MonoBehaviour {
        [SerializeField] protected Material material;
        [SerializeField] [Range(0, 1)] protected float pointSize = 0.1f;
        [SerializeField] [Range(0, 1)] protected float alpha = 1f;
        protected ComputeBuffer buffer;
        protected MaterialPropertyBlock block;
        protected Bounds bounds;

        public float Alpha {
            get { return alpha; }
            set { alpha = value; }
        }

        public void Setup(List<SurfacePoint> points) {
            if (buffer != null)
                buffer.Release();

            // The bounds start at the first point with zero size and grow to enclose every point,
            // giving the draw its culling box.
            bounds = new Bounds(points.Count > 0 ? points[0].position : Vector3.zero, Vector3.zero);
            var array = new Point[points.Count];
            for (int i = 0; i < array.Length; i++) {
                bounds.Encapsulate(points[i].position);
                // Each point's own size and alpha start at 1; the shader receives the
                // renderer-wide _PointSize and _Alpha separately.
                array[i] = new Point(points[i].position, points[i].color, 1, 1);
            }

            buffer = new ComputeBuffer(array.Length, Marshal.SizeOf(typeof(Point)));
            buffer.SetData(array);
            block = new MaterialPropertyBlock();
            block.SetBuffer("_PointBuffer", buffer);
        }

        protected void Update() {
            if (block == null)
                return;
            block.SetMatrix("_Transform", transform.localToWorldMatrix);
            block.SetFloat("_PointSize", pointSize);
            block.SetFloat("_Alpha", alpha);
            Graphics.DrawProcedural(material, bounds, MeshTopology.Points, buffer.count, 1, null, block, ShadowCastingMode.Off, true, 0);
        }

        protected void OnDestroy() {
            if (buffer != null)
                buffer.Release();
            buffer = null;
        }
    }
}
