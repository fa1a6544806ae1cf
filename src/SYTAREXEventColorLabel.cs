/*
 * Serializable pairing of an event category with a colour and bilingual label.
 */
using UnityEngine;

[System.Serializable]
public class SYTAREXEventColorLabel
{
    public SYTAREXEventCategory category;
    public Color color;
    [TextArea] public string en;
    [TextArea] public string ja;
}
