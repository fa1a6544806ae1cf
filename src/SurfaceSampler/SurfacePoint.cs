/*
 * A sampled surface position with its colour, serializable so lists of them can be stored in
 * fields.
 */
using System;
using UnityEngine;

namespace SurfaceSampler {
    [Serializable]
    public struct SurfacePoint {
        public Vector3 position;
        public Color color;

        public SurfacePoint(Vector3 position, Color color) {
            this.position = position;
            this.color = color;
        }
    }
}
