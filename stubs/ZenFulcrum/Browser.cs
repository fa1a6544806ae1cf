// Stand-in for ZenFulcrum.EmbeddedBrowser.Browser (embedded web browser asset; renders nothing here).
using System;
using UnityEngine;

namespace ZenFulcrum.EmbeddedBrowser
{
	public class Browser : MonoBehaviour
	{
		[SerializeField] protected int width = 1024, height = 1024;
		protected string url;
		protected Texture2D texture;
		public string Url { get { return url; } }
		public Texture2D Texture { get { return texture; } }
		public event Action onTextureUpdated;

		public void LoadURL(string url, bool force)
		{
			this.url = url;
			texture = new Texture2D(width, height);
			onTextureUpdated?.Invoke();
		}
	}
}
