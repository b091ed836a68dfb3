// Stand-in for Unity's Camera: finds the main camera by tag and maps screen points plainly
// (100 pixels per unit around the screen centre); nothing is rendered.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		// position.z is the distance from the camera
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3((position.x - Screen.width / 2f) / 100f + c.x, (position.y - Screen.height / 2f) / 100f + c.y, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x) * 100f + Screen.width / 2f, (position.y - c.y) * 100f + Screen.height / 2f, position.z - c.z);
		}
	}

	public static class RectTransformUtility
	{
		// The rectangle's centre is its local origin; nothing is scaled.
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = new Vector2(screenPoint.x - Screen.width / 2f, screenPoint.y - Screen.height / 2f);
			return true;
		}
	}
}
