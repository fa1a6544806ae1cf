// Stand-in for UnityEngine.Behaviour (Unity engine; Unity can't run here).
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool isOn = true;
		public bool enabled { get { return isOn; } set { if (isOn != value) { isOn = value; Host.Refresh(this); } } }
	}
}
