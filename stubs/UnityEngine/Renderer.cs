// Stand-in for UnityEngine.Renderer (Unity engine; Unity can't run here). Keeps its material and property block; draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] Material m_Material;
		Dictionary<string, object> block = new Dictionary<string, object>();

		public Material sharedMaterial { get { return m_Material; } set { m_Material = value; } }
		public void GetPropertyBlock(MaterialPropertyBlock properties) { properties.values = new Dictionary<string, object>(block); }
		public void SetPropertyBlock(MaterialPropertyBlock properties) { block = new Dictionary<string, object>(properties.values); }
	}
}
