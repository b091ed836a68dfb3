using UnityEngine;

/// <summary>
/// The backdrop of a location: its object (holding the location's background layers) drifts at
/// half the camera's speed.
/// </summary>
public class ParallaxSystem : MonoBehaviour
{
	public Transform cam;

	Vector3 camStart;

	public static ParallaxSystem Create(Transform cam, int location)
	{
		GameObject go = new GameObject("Parallax_" + location);
		ParallaxSystem parallax = go.AddComponent<ParallaxSystem>();
		parallax.cam = cam;
		parallax.camStart = cam.position;
		go.transform.position = new Vector3(cam.position.x, cam.position.y, 0);
		return parallax;
	}

	void LateUpdate()
	{
		Vector3 moved = (cam.position - camStart) * 0.5f;
		transform.position = new Vector3(camStart.x + moved.x, camStart.y + moved.y, 0);
	}
}
