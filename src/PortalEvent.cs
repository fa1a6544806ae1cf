/*
 * A serializable UnityEvent carrying the portal and the character that left it.
 */
using UnityEngine.Events;
using System;

[Serializable]
public class PortalEvent : UnityEvent<Portal, CharacterBase> { }
