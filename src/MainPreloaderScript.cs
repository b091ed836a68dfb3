/*
 * Fades the preloader image to opaque black and then loads the next scene. OnEnable subscribes to
 * FBManager.OnLogged and reports the MainPreloader state to GameManager. Start applies the saved
 * sound and music settings, starts the preloader music and begins loading at once. A successful
 * Facebook login also starts loading. The scene chosen depends on the tutorial's tutorRace value.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MainPreloaderScript : MonoBehaviour
{
	public Image image;
	[RangeAttribute(0.1f, 5f)]
	public float shadeDt = 1f;
	[SerializeField][Space(10f)]
	private bool wasFbPreviousLogged = false;

	#region Monobehaviour functions
	public void LoginFB ()
	{
		FBManager.LogIn ();
	}

	void OnEnable ()
	{
		FBManager.OnLogged += OnFBLogged;
		GameManager.instance.OnStateChange (GameManager.gameState.MainPreloader);
	}

	void LoginFb ()
	{

		if (!string.IsNullOrEmpty (ProgressManager.instance.facebook.fb_id)) {
			FBManager.LogIn ();
		} else {
			StartCoroutine (ILoginFB ());
		}
	}

	private IEnumerator ILoginFB ()
	{
		yield break;
	}

	void OnDisable ()
	{
		FBManager.OnLogged -= OnFBLogged;
	}

	void OnFBLogged (bool isLogged)
	{
		if (isLogged) {
			LoadLocations ();
		}
	}

	public void Start ()
	{
		// Without a GameManager, Start sets no audio and starts no load.
		if (GameManager.instance == null) {
			return;
		}

		Audio.soundEnabled = ProgressManager.instance.settings.isSound;
		Audio.musicEnabled = ProgressManager.instance.settings.isMusic;
		Audio.PlayBackgroundMusic ("preloader_tap_to_continue");
		LoadLocations ();
	}
	#endregion

	public void LoadLocations ()
	{
		LoadComix ();
	}

	private void LoadComix ()
	{
		StartCoroutine (shading ());
	}

	IEnumerator shading ()
	{
		image.transform.parent.GetComponent<Animator> ().enabled = false;
		// Alpha step per frame: with shadeDt 1, dt is 1/1/100 = 0.01, so a fade from alpha 0 takes
		// about 100 frames.
		float dt = 1f / shadeDt / 100f;
		while (image.color.a < 1f) {
			image.color = new Color (0f, 0f, 0f, image.color.a + dt);
			yield return 0;
		}

		// Only a tutorRace of exactly 1 goes to Locations; any other value loads Comix.
		if (ProgressManager.instance.tutorial.tutorRace == 1) {
      Audio.StopBackgroundMusic ();
      // The sound is only started when it is not already playing, so it never overlaps itself.
      if(!Audio.IsSoundPlaying ("car_gas")) {
        Audio.Play ("car_gas");
      }
			GameManager.instance.LoadLevel ("Locations", true);
		}
		else {
			Application.LoadLevel ("Comix");
		}
	}
}
