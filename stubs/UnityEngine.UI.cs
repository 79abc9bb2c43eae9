/*
 * Stand-in for the engine's UnityEngine.UI: only the text of a Text and the colour of an Image.
 */
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Color color = Color.white;
	}
}
