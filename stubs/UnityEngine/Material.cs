// Stand-in for UnityEngine.Material (Unity engine; Unity can't run here). Keeps what is set; renders nothing.
namespace UnityEngine
{
	public class Material : Object
	{
		readonly MaterialPropertyBlock values = new MaterialPropertyBlock();

		public Color color { get { return values.values.ContainsKey("_Color") ? (Color)values.GetVector("_Color") : Color.white; } set { values.SetColor("_Color", value); } }
		public Texture mainTexture { get { return values.GetTexture("_MainTex"); } set { values.SetTexture("_MainTex", value); } }
		/// <summary>
		/// Always true here; Unity activates the pass and may return false.
		/// </summary>
		public bool SetPass(int pass) { return true; }
		public void SetFloat(string name, float value) { values.SetFloat(name, value); }
		public void SetTexture(string name, Texture value) { values.SetTexture(name, value); }
		public float GetFloat(string name) { return values.GetFloat(name); }
		public Texture GetTexture(string name) { return values.GetTexture(name); }
	}
}
