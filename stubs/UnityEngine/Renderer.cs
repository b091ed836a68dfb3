// Stand-in for Unity's Renderer and SpriteRenderer: nothing is drawn; values are held so code and
// tests can read them. isVisible: active and its position inside the main camera's view.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;

		public bool isVisible
		{
			get
			{
				Camera cam = Camera.main;
				if (cam == null || !gameObject.activeInHierarchy)
					return false;
				Vector3 d = transform.position - cam.transform.position;
				return Mathf.Abs(d.y) <= cam.orthographicSize && Mathf.Abs(d.x) <= cam.orthographicSize * Screen.width / Screen.height;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}
