// Stand-in for UnityEngine.TextAsset (Unity engine; Unity can't run here).
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}
}
