using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A root of hidden HUD labels for floating texts; RaceManager parents it under the HUD.
/// </summary>
public static class LabelPool
{
	public static GameObject Init(int count)
	{
		GameObject root = new GameObject("LabelPool");
		for (int i = 0; i < count; i++)
		{
			GameObject label = new GameObject("Label" + i);
			label.AddComponent<Text>();
			label.transform.SetParent(root.transform);
			label.SetActive(false);
		}
		return root;
	}
}
