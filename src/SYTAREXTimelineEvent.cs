/*
 * Serializable UnityEvent carrying a minimum year, a maximum year and a category mask.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

[Serializable]
public class SYTAREXTimelineEvent : UnityEvent<int, int, SYTAREXEventCategory> { }
