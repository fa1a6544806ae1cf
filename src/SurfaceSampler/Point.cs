/*
 * One GPU point, holding position, colour, size and alpha in the order the shader reads them.
 * Marshal.SizeOf gives the buffer stride: 9 floats, or 36 bytes.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace SurfaceSampler {
    // Layout must match the point shader's struct.
    [StructLayout(LayoutKind.Sequential)]
    public struct Point {
        public Vector3 position;
        public Color color;
        public float size;
        public float alpha;

        public Point(Vector3 position, Color color, float size, float alpha) {
            this.position = position;
            this.color = color;
            this.size = size;
            this.alpha = alpha;
        }
    }
}
