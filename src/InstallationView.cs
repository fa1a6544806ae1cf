/*
 * Holds a list of textures set as a field, and nothing else.
 */
using UnityEngine;
using System.Collections.Generic;

public class InstallationView : MonoBehaviour
{
	public List<Texture2D> textures;
}
