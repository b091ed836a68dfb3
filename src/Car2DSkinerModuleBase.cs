using UnityEngine;

/// <summary>
/// A car's looks: the body, the wheels, and Render, the drawing helpers.
/// </summary>
[System.Serializable]
public class Car2DSkinerModuleBase
{
	[System.Serializable]
	public class Body
	{
		/// <summary>
		/// The body's sprites; its children are the details that break off as health drops.
		/// </summary>
		public Transform BodySprites;

		/// <summary>
		/// Shows as many details as the share of health left: at half health, the first half.
		/// </summary>
		public void CheckBodyDetail(float health)
		{
			for (int i = 0; i < BodySprites.childCount; i++)
				BodySprites.GetChild(i).gameObject.SetActive(health * BodySprites.childCount > i);
		}
	}

	[System.Serializable]
	public class Wheels
	{
	}

	public class CarRender
	{
		/// <summary>
		/// Makes a ghost car see-through.
		/// </summary>
		public void GhostAlpha(Transform root)
		{
			foreach (SpriteRenderer sprite in root.GetComponentsInChildren<SpriteRenderer>())
				sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0.5f);
		}

		/// <summary>
		/// Moves the car's renderers into the band of orders from depth on, keeping their order
		/// (0 to 9) within it.
		/// </summary>
		public void SetLayerDepth(Transform root, int depth)
		{
			foreach (Renderer renderer in root.GetComponentsInChildren<Renderer>())
				renderer.sortingOrder = depth + renderer.sortingOrder % 10;
		}
	}

	public CarRender Render = new CarRender();
}
