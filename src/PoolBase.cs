using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Named pools of effect copies. A pool is made from the prefab Resources.Load finds under its
/// name on first use; a copy is free again once it is inactive.
/// </summary>
public class PoolBase : MonoBehaviour
{
	Dictionary<string, GameObject> prefabs;
	Dictionary<string, List<GameObject>> pools;

	public void LoadPool()
	{
		prefabs = new Dictionary<string, GameObject>();
		pools = new Dictionary<string, List<GameObject>>();
	}

	/// <summary>
	/// An inactive copy from the named pool, a new one when all are in use, or null when there is
	/// no such prefab.
	/// </summary>
	public GameObject GetObject(string prefabName)
	{
		List<GameObject> pool;
		if (!pools.TryGetValue(prefabName, out pool))
		{
			pool = new List<GameObject>();
			pools[prefabName] = pool;
			prefabs[prefabName] = Resources.Load<GameObject>(prefabName);
		}

		foreach (GameObject go in pool)
		{
			if (!go.activeSelf)
				return go;
		}

		if (prefabs[prefabName] == null)
			return null;

		GameObject copy = (GameObject)Instantiate(prefabs[prefabName]);
		copy.SetActive(false);
		copy.transform.parent = transform;
		pool.Add(copy);
		return copy;
	}

	public GameObject spawnAtPoint(string prefabName, Vector3 position)
	{
		GameObject go = GetObject(prefabName);
		if (go != null)
		{
			go.transform.position = position;
			go.SetActive(true);
		}
		return go;
	}

	public GameObject spawnAtPoint(string prefabName, Transform point)
	{
		return spawnAtPoint(prefabName, point.position);
	}
}
