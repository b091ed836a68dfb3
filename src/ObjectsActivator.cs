using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Switches the level's objects on near the camera and off away from it. Objects removed by tag
/// or reported destroyed are never switched on again.
/// </summary>
public class ObjectsActivator : MonoBehaviour
{
	public static ObjectsActivator activator;

	public Transform cam;
	public float distance;		// on within this many units of the camera along x

	HashSet<GameObject> objects = new HashSet<GameObject>();
	bool isActive;

	/// <summary>
	/// screens: the reach on each side, in screens of about 20 units.
	/// </summary>
	public static ObjectsActivator Create(Transform cam, int screens)
	{
		activator = new GameObject("_objectsActivator").AddComponent<ObjectsActivator>();
		activator.cam = cam;
		activator.distance = screens * 20f;
		return activator;
	}

	public void DeactivateObjectsWithTag(string tag)
	{
		foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
		{
			go.SetActive(false);
			objects.Remove(go);
		}
	}

	public void SetObjects<T>() where T : Component
	{
		foreach (T c in FindObjectsOfType<T>())
			objects.Add(c.gameObject);
	}

	// The scenery's plain sprites, not the cars'.
	public void SetUntaggedSprites()
	{
		foreach (SpriteRenderer sprite in FindObjectsOfType<SpriteRenderer>())
		{
			if (sprite.gameObject.tag == "Untagged" && !RaceManager.instance.carTransforms.Contains(sprite.transform.root))
				objects.Add(sprite.gameObject);
		}
	}

	public void StartActivation()
	{
		isActive = true;
	}

	public void DestroyedTransform(Transform t)
	{
		objects.Remove(t.gameObject);
	}

	void Update()
	{
		if (!isActive)
			return;

		foreach (GameObject go in objects)
		{
			bool near = Mathf.Abs(go.transform.position.x - cam.position.x) < distance;
			if (go.activeSelf != near)
				go.SetActive(near);
		}
	}
}
