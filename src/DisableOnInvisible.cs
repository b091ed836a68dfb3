using UnityEngine;
using System.Collections;

public class DisableOnInvisible : MonoBehaviour 
{
	public Renderer[] rends;
	
	/// <summary>
	/// Renderers assigned in the inspector are kept; a null or empty array is filled from children,
	/// and with none found no check starts.
	/// </summary>
	void OnEnable()
	{
		if(rends==null || rends.Length==0)
		{
			rends=gameObject.GetComponentsInChildren<Renderer>();
			
			if(rends==null || rends.Length==0)
				return;
		}
		
		StartCoroutine(CheckDestroyedElementsVisibility());
	}
	
	IEnumerator CheckDestroyedElementsVisibility()
	{
		while(true)
		{
			// Checks run every fourth frame, with two frames waited before the first check.
			yield return null;
			yield return null;
			
			// The object is hidden only when every renderer is off-screen; disabling stops this
			// coroutine, and re-enabling starts a new one.
			if(System.Array.TrueForAll(rends, r=>!r.isVisible))
			{
				gameObject.SetActive(false);
				yield break;
			}
			
			yield return null;
			yield return null;
		}
	}
}
