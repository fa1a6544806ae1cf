/*
 * Declares plain data structs for voxels, tower units and triangles, plus a world-mode enum with a
 * single value, Default.
 */
using UnityEngine;

public enum WorldMode { Default }

public struct Voxel {
  public Vector3 position;
  public Quaternion rotation;
  public float size;
  public Color color;
}

public struct TowerUnit {
  public Vector3 position;
  public Quaternion rotation;
  public Vector3 scale;
  public float size, edge, mass;
  public int index;
  public uint flow;
}

public struct Triangle {
  public Vector3 a, b, c;
}
