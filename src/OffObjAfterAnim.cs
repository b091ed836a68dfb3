using UnityEngine;
using System.Collections;

/// <summary>
/// Plays a closing animation on this object's Animator, then hides the object.
/// </summary>
public class OffObjAfterAnim : MonoBehaviour
{
	public void Deativator(string anim)
	{
		GetComponent<Animator>().Play(anim);
		StartCoroutine(Off());
	}

	IEnumerator Off()
	{
		yield return new WaitForSeconds(1f);
		gameObject.SetActive(false);
	}
}
