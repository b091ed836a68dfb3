/*
 * Caches the UI Image on this object so ChangeColorForBriffWindow can recolor it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeColorForBriffWindowTrigger : MonoBehaviour {

	[HideInInspector]
	public Image Images;

	 void Start ()
	{
		Images = GetComponent<Image> ();
	}
}
