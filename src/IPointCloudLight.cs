/*
 * Contract reporting a position vector and a float distance.
 */
using UnityEngine;

public interface IPointCloudLight
{
    Vector3 GetPosition();
    float GetDistance();
}
