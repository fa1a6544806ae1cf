/*
 * Serializable UnityEvent carrying an event record and a TowerUnit.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

[Serializable]
public class TowerEvent : UnityEvent<SYTAREXEventData, TowerUnit> {}
