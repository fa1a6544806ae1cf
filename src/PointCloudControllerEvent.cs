/*
 * Serializable UnityEvent subclass carrying a PointCloudController, so such events can be wired in
 * the inspector.
 */
using UnityEngine;

[System.Serializable]
public class PointCloudControllerEvent : UnityEngine.Events.UnityEvent<PointCloudController> { }
