using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Boosts given without a pickup (a flip's nitro).
/// </summary>
public static class BoostsPool
{
	/// <summary>
	/// With showLabel, "+amount" shows on a free label of the LabelPool at position for a second.
	/// </summary>
	public static void AddBoost(Boosts.enBoost type, float amount, bool showLabel, Vector3 position)
	{
		RaceManager.instance.AddBoost(type, amount, null);
		if (showLabel)
			RaceManager.instance.StartCoroutine(ShowLabel("+" + amount, position));
	}

	static IEnumerator ShowLabel(string text, Vector3 position)
	{
		foreach (Transform label in GameObject.Find("LabelPool").transform)
		{
			if (label.gameObject.activeSelf)
				continue;
			label.GetComponent<Text>().text = text;
			label.position = position;
			label.gameObject.SetActive(true);
			yield return new WaitForSeconds(1);
			label.gameObject.SetActive(false);
			yield break;
		}
	}
}
