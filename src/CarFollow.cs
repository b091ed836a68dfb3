using UnityEngine;

/// <summary>
/// On the main camera: keeps the car in the centre and zooms out as it speeds up.
/// </summary>
public class CarFollow : MonoBehaviour
{
	public class Zoom
	{
		public float size = 5f;			// orthographic size at low speed
		public float ZoomOnSpeed = 10f;	// speed above which the camera zooms out
	}

	public Transform car;
	public Zoom zoom = new Zoom();

	bool isFollowing;

	public void StartFollow()
	{
		isFollowing = true;
	}

	public void StopFollow()
	{
		isFollowing = false;
	}

	void LateUpdate()
	{
		if (!isFollowing)
			return;

		transform.position = new Vector3(car.position.x, car.position.y, -10);

		// Each unit of speed above ZoomOnSpeed adds 0.1 to the size, eased in.
		float speed = car.GetComponent<Rigidbody2D>().velocity.magnitude;
		Camera cam = GetComponent<Camera>();
		cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, zoom.size + Mathf.Max(0, speed - zoom.ZoomOnSpeed) * 0.1f, Time.deltaTime);
	}
}
