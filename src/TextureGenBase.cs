/*
 * Asset base class for generators that build a Texture2D of a given size, with Repeat wrapping by
 * default.
 */
using UnityEngine;

public abstract class TextureGenBase : ScriptableObject
{
	public abstract Texture2D Create (int width, int height, TextureWrapMode wrapMode = TextureWrapMode.Repeat);
}
