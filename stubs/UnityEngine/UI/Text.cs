// A plain stand-in for the Unity engine: a HUD text holds its string; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}
}
