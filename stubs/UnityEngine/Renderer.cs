// Stand-in for Unity's Renderer and SpriteRenderer: nothing is drawn; values are held so code and
// tests can read them.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool isVisible = true;
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}
