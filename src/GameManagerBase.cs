using UnityEngine;
using System.Collections;

/// <summary>
/// Base of GameManager: scene loading through the preloader scene, and pause.
/// </summary>
public class GameManagerBase : MonoBehaviour
{
	public string nextScene;
	public string preloaderSceneName;

	IEnumerator loading;

	/// <summary>
	/// With the flag, the preloader scene is shown first and nextScene follows after about 1.5 s of
	/// real time; the preloader itself loads nothing. Without it, nextScene loads at once.
	/// </summary>
	public virtual void LoadLevel(string nextScene, bool showPrealoader = true)
	{
		this.nextScene = nextScene;
		// A newer load replaces one still waiting behind the preloader.
		if (loading != null)
		{
			StopCoroutine(loading);
			loading = null;
		}
		if (showPrealoader)
		{
			Application.LoadLevel(preloaderSceneName);
			loading = LoadAfterPreloader();
			StartCoroutine(loading);
		}
		else
		{
			Application.LoadLevel(nextScene);
		}
	}

	IEnumerator LoadAfterPreloader()
	{
		yield return Utilities.WaitForRealSeconds(1.5f);
		loading = null;
		Application.LoadLevel(nextScene);
	}

	public void TogglePause(bool pause)
	{
		Time.timeScale = pause ? 0 : 1;
	}
}
