/*
 * Shows the loading screen for the active level pack. Start unpauses the game and runs the dot
 * animation as a separate coroutine. It then shows the pack's text and car sprite and hides the
 * level label. After one frame it may fill in the label with the global level number. That only
 * happens when the next scene is not in the excluded list and the active level is 9 or lower.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

public class Preloader : MonoBehaviour
{
	public GameObject egyptText, pompeiText, antarcticaText, transilvaniaText, nemesisText, necropolisText;
	public Text levelLabel;
	public Animation PackLabelAnim;
	public GameObject[] carsSprites = new GameObject[2];
	public GameObject[] dots = new GameObject[3];

	IEnumerator Start ()
	{
		GameManager.instance.TogglePause (false);
		StartCoroutine (StartAnim ());

		SetPreloader (ProgressManager.instance.levels.active_pack);
		levelLabel.gameObject.SetActive (false);

		// The label stays hidden for at least this frame, and the next scene is read only after
		// it.
		yield return 0;
		List<string> dontReplaceLabelScenes = new List<string> (){
			"Levels", "Shop", "Menu", "ShopNew 2",  "CarSelect"
		};

		if (!dontReplaceLabelScenes.Contains (GameManager.instance.nextScene)
			&& ProgressManager.instance.levels.active_level <= 9) {

			byte pack_number = 1;
			// Packs 5 and 6 swap their numbers for the level count. For example, active_pack 5
			// passes 6 to LevelNumberGlobal, and any other pack passes through unchanged.
			switch (ProgressManager.instance.levels.active_pack) {
			case 5:
				pack_number = 6;
				break;
			case 6:
				pack_number = 5;
				break;
			default:
				pack_number = ProgressManager.instance.levels.active_pack;
				break;
			}

			// Only the "*" placeholder is replaced, so the rest of the label text stays as
			// authored.
			levelLabel.text = levelLabel.text.Replace ("*", Utilities.LevelNumberGlobal (ProgressManager.instance.levels.active_level, pack_number).ToString ());
			levelLabel.gameObject.SetActive (true);
		}
	}

	IEnumerator StartAnim ()
	{
		PackLabelAnim.Play ();

		// The three dots turn on 0.3 s apart, about 0.9 s in all, and stay on afterwards.
		for (int i = 0; i < 3; i++) {
			dots [i].SetActive (true);
			yield return new WaitForSeconds (0.3f);
		}
	}

	void SetPreloader (int pack)
	{

		// Every pack text is hidden first, so exactly one shows for packs 1–6 and none shows for
		// any other value.
		egyptText.SetActive (false);
		pompeiText.SetActive (false);
		antarcticaText.SetActive (false);
		transilvaniaText.SetActive (false);
		nemesisText.SetActive (false);
		necropolisText.SetActive (false);

		switch (pack) {

		case 1:
			egyptText.SetActive (true);
			break;
		case 2:
			pompeiText.SetActive (true);
			break;
		case 3:
			antarcticaText.SetActive (true);
			break;
		case 4:
			transilvaniaText.SetActive (true);
			break;
		case 5:
			nemesisText.SetActive (true);
			break;
		case 6:
			necropolisText.SetActive (true);
			break;
		default:
			Debug.LogError ("No such pack");
			break;
		}
		// The car sprite index is pack minus one, so pack 1 uses element 0.
		carsSprites [pack - 1].SetActive (true);
	}
}
