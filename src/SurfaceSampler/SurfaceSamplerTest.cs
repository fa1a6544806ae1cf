/*
 * Samples colored points from a mesh once on enable, packs them into a GPU buffer and draws them
 * every frame as procedural points. OnEnable must run first, since it fills the buffer and the
 * property block, and Update renders only once the block exists. Render pushes the object's
 * current transform and point size each frame, so moving or scaling the object needs no
 * resampling. OnDisable releases the buffer.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Rendering;

#endregion

namespace SurfaceSampler {
    public class SurfaceSamplerTest : MonoBehaviour {
        [SerializeField] [Range(64, 30000)] protected int samples = 1024;
        [SerializeField] protected Mesh mesh;
        [SerializeField] protected Texture2D albedo;
        [SerializeField] [Range(0, 1)] protected float pointSize = 0.1f;
        [SerializeField] protected Material material;
        protected ComputeBuffer buffer;
        protected MaterialPropertyBlock block;
        protected Bounds bounds;

        protected void OnEnable() {
            // Sample some points on the mesh, with colors
            List<SurfacePoint> points = SurfaceSampler.Sample(mesh, samples, albedo, false);

            // Get "world" bounding box
            bounds = new Bounds();
            if (points.Count > 0) {
                // Starting from the first point keeps the default origin out of the box; an empty
                // sample set leaves a zero-size box at the origin.
                bounds.center = points.First().position;
                points.ForEach(p => { bounds.Encapsulate(p.position); });
            }

            // Create an array of GPU point data
            int count = points.Count;
            Point[] array = new Point[count];
            for (int i = 0; i < count; i++) {
                SurfacePoint p = points[i];
                Point np = new Point(p.position, p.color, 1, 1);
                array[i] = np;
            }

            // Create a GPU buffer to store the points
            buffer = new ComputeBuffer(count, Marshal.SizeOf(typeof(Point)));
            buffer.SetData(array);

            // Define the material properties
            block = new MaterialPropertyBlock();
            block.SetBuffer("_PointBuffer", buffer);
        }

        protected void Update() {
            // Skips frames before OnEnable has built the block.
            if (block != null)
                Render();
        }

        protected void OnDisable() {
            if (buffer != null)
                buffer.Release();
        }

        protected void Render() {
            block.SetMatrix("_Transform", transform.localToWorldMatrix);
            block.SetFloat("_PointSize", pointSize);
            // Culling takes world bounds, so the eight corners of the mesh-space box are moved too.
            var world = new Bounds(transform.TransformPoint(bounds.center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                world.Encapsulate(transform.TransformPoint(bounds.center + Vector3.Scale(bounds.extents, new Vector3(i & 1, i >> 1 & 1, i >> 2 & 1) * 2f - Vector3.one)));
            Graphics.DrawProcedural(material, world, MeshTopology.Points, buffer.count, 1, null, block, ShadowCastingMode.Off, true, 0);
        }
    }
}
