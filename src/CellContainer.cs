using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One level cell of the gallery: its button, highlight and state marks.
/// </summary>
public class CellContainer : MonoBehaviour
{
	public int Pack, Level;
	public Button Btn;
	public GameObject ActiveFrame;
	public GameObject Locked, Complete, Star, Cup;
	public List<RectTransform> AnimatedObjects = new List<RectTransform>();

	public IEnumerable<RectTransform> ObjectsForAnimation
	{
		get { return AnimatedObjects; }
	}

	public void Init(Action<int, int> onClick)
	{
		Btn.onClick.AddListener(() => onClick(Pack, Level));
	}

	public void SetActive(bool active)
	{
		ActiveFrame.SetActive(active);
	}

	/// <summary>
	/// The gallery passes the mission win as star and the first place as mission: the cup.
	/// </summary>
	public void SetState(bool isLocked, bool isComplete, bool star, bool mission)
	{
		Locked.SetActive(isLocked);
		Complete.SetActive(isComplete);
		Star.SetActive(star);
		Cup.SetActive(mission);
	}
}
