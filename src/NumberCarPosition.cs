using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A HUD marker that stays over its car and shows the car's place.
/// </summary>
public class NumberCarPosition : MonoBehaviour
{
	public RectTransform _canvas;
	public Camera _camera;
	public Transform target;
	public Text label;

	void LateUpdate()
	{
		Vector2 local;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(_canvas, Camera.main.WorldToScreenPoint(target.position), _camera, out local);
		transform.localPosition = local;
		label.text = RaceManager.instance.PlaceOf(target).ToString();
	}
}
