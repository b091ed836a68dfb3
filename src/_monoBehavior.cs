/*
 * Provides a singleton component, created on a new GameObject the first time instance is read
 * while nothing is cached.
 */
using UnityEngine;

public class _monoBehavior : MonoBehaviour {
	
	private static _monoBehavior _instance = null;

	public static _monoBehavior instance{
		get {
			if (_instance == null) {
				GameObject go = new GameObject ("_car2dModuleBase");
				_instance = go.AddComponent<_monoBehavior> ();
			}
			return _instance;
		}
	}
}
