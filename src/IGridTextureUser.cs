/*
 * Contract exposing a readable and writable Unity texture.
 */
using UnityEngine;

public interface IGridTextureUser
{
    Texture2D Texture { get; set; }
}
