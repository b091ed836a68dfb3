using UnityEngine;
using System.Collections;

/// <summary>
/// Flying debris with fake physics: thrown at an angle, falling, optionally spinning, then
/// hidden (back to its pool) after its lifetime.
/// </summary>
public class ScrapCommonLogic : MonoBehaviour
{
	static ScrapCommonLogic _instance;
	public static ScrapCommonLogic instance
	{
		get
		{
			if (_instance == null)
				_instance = new GameObject("_scrapCommonLogic").AddComponent<ScrapCommonLogic>();
			return _instance;
		}
	}

	/// <summary>
	/// angle in degrees, force in units per second, gravity in units per second lost each 1/60 s.
	/// go may be null (no such prefab); it is returned as given.
	/// </summary>
	public GameObject animateScrap(GameObject go, Vector2 start, float angle, float force, float lifeTime, bool rotate, float gravity)
	{
		if (go != null)
			StartCoroutine(Fly(go, start, angle, force, lifeTime, rotate, gravity));
		return go;
	}

	IEnumerator Fly(GameObject go, Vector2 start, float angle, float force, float lifeTime, bool rotate, float gravity)
	{
		go.transform.position = start;
		go.SetActive(true);
		Vector2 velocity = new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad)) * force;

		while (lifeTime > 0)
		{
			yield return null;
			lifeTime -= Time.deltaTime;
			velocity.y -= gravity * 60 * Time.deltaTime;
			go.transform.position += (Vector3)(velocity * Time.deltaTime);
			if (rotate)
				go.transform.Rotate(0, 0, 360 * Time.deltaTime);
		}
		go.SetActive(false);
	}
}
