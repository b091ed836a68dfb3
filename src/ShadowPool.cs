using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shadows under the cars and under objects with a Shadow component: each follows its owner,
/// just below it, and is hidden while the owner is.
/// </summary>
public class ShadowPool : MonoBehaviour
{
	static float maxSize = float.MaxValue;
	static float minSize;

	static ShadowPool _instance;
	public static ShadowPool instance
	{
		get
		{
			if (_instance == null)
				_instance = new GameObject("_shadowPool").AddComponent<ShadowPool>();
			return _instance;
		}
	}

	List<Transform> owners = new List<Transform>();
	List<Transform> shadows = new List<Transform>();
	bool isStarted;

	// Objects bigger than size cast no shadow.
	public static void DisableHighObjects(float size)
	{
		maxSize = size;
	}

	// Objects smaller than size cast no shadow.
	public static void DisableSizeLess(float size)
	{
		minSize = size;
	}

	// Shadows follow their owners from now on.
	public static void StartShadows()
	{
		instance.isStarted = true;
	}

	// A car's shadow.
	public static void Add(Transform t)
	{
		instance.CastShadow(t, 1f);
	}

	/// <summary>
	/// The new shadow, or null when size is out of the allowed range.
	/// </summary>
	public Transform CastShadow(Transform owner, float size)
	{
		if (size < minSize || size > maxSize)
			return null;

		Transform shadow = new GameObject("Shadow").transform;
		shadow.localScale = new Vector3(size, size * 0.25f, 1);
		owners.Add(owner);
		shadows.Add(shadow);
		return shadow;
	}

	void LateUpdate()
	{
		if (!isStarted)
			return;

		for (int i = 0; i < owners.Count; i++)
		{
			bool visible = owners[i] != null && owners[i].gameObject.activeInHierarchy;
			if (shadows[i].gameObject.activeSelf != visible)
				shadows[i].gameObject.SetActive(visible);
			if (visible)
				shadows[i].position = owners[i].position + Vector3.down * shadows[i].localScale.x * 0.5f;
		}
	}
}
