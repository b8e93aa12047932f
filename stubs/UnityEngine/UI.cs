// Stand-in for Unity's UI: a Text keeps what it shows and its colour.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
		public Color color = Color.white;
	}
}
