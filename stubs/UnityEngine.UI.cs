// Stand-in for Unity's UI components (namespace UnityEngine.UI), with the members the level scripts
// use. Nothing is drawn: Unity is not rebuilt.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
		public int fillOrigin;
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}
