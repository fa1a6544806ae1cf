/*
 * A tangent, normal and bitangent triple. The two-argument constructor derives the bitangent as
 * tangent × normal without normalizing, so only unit inputs at right angles give a unit bitangent.
 */
using UnityEngine;

public class Frame {
  protected Vector3 tangent;
  protected Vector3 normal;
  protected Vector3 bitangent;

  public Vector3 Tangent { get { return tangent; } }
  public Vector3 Normal { get { return normal; } }
  public Vector3 Bitangent { get { return bitangent; } }

  public Frame(Vector3 tangent, Vector3 normal) : this(tangent, normal, Vector3.Cross(tangent, normal)) {
  }

  public Frame(Vector3 tangent, Vector3 normal, Vector3 bitangent) {
    this.tangent = tangent;
    this.normal = normal;
    this.bitangent = bitangent;
  }
}
