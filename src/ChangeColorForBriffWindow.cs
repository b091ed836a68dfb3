/*
 * Tints the Image of every child trigger component with a color chosen from the active level
 * number. Level 9 gets ForBoses, levels above 9 get ForArena, and every other level gets ForLevel.
 * Start collects the children and launches a delayed first tint. Update re-tints whenever the
 * active pack or level in ProgressManager differs from the last pair it saw.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChangeColorForBriffWindow : MonoBehaviour {

	[Header("Для простих рівнів")]
	public Color ForLevel; 
	[Space(5f)]
	[Header("Для арен")]
	public Color ForArena;
	[Header("Для рівнів з босом")]
	[Space(5f)]
	public Color ForBoses;
	[Space(5f)]
	[Header("Для челенджів")]
	public Color ForChelendg;

	int packStart;
	int levelStart;
	int CountsList;
	List<ChangeColorForBriffWindowTrigger> Images = new List<ChangeColorForBriffWindowTrigger>();
	
	
	void Start ()
	{
		// Alpha is forced to 1, so an inspector color with a lower alpha still tints the images
		// fully opaque.
		ForBoses.a = 1f;
		ForChelendg.a = 1f;
		ForArena.a = 1f;
		ForLevel.a = 1f;
		ChangeColorForBriffWindowTrigger[] childs = gameObject.GetComponentsInChildren<ChangeColorForBriffWindowTrigger>();
		foreach (var item in childs)
		{
			Images.Add (item);
		}
		// The count is captured once here, so child triggers added after Start are never tinted.
		CountsList = Images.Count;
		StartCoroutine (ForStart());
		packStart = ProgressManager.instance.levels.active_pack;
		levelStart = ProgressManager.instance.levels.active_level;
		
	}
	
	IEnumerator ForStart()
	{
		// The 0.1 second wait gives each trigger's Start time to run and fill its Images field
		// before any color is assigned.
		yield return new WaitForSeconds (0.1f);
		if (ProgressManager.instance.levels.active_level == 9)
		{
			for (int i = 0; i < CountsList; i++)
			{
				Images [i].Images.color = ForBoses;
			}
		} else if (ProgressManager.instance.levels.active_level > 9)
		{
			for (int i = 0; i < CountsList; i++)
			{
				Images [i].Images.color = ForArena;
			}
		} else
		{
			for (int i = 0; i < CountsList; i++)
			{
				Images [i].Images.color = ForLevel;
			}
		}
	}
	
	void Update ()
	{
		if (Images != null)
		{
			// Recoloring happens only when the selection changes; for example, moving from level 8
			// to level 9 switches every image from ForLevel to ForBoses once.
			if (packStart != ProgressManager.instance.levels.active_pack || levelStart != ProgressManager.instance.levels.active_level)
			{
				
				if (ProgressManager.instance.levels.active_level == 9)
				{
					for (int i = 0; i < CountsList; i++)
					{
						Images [i].Images.color = ForBoses;
					}
				} else if (ProgressManager.instance.levels.active_level > 9)
				{
					for (int i = 0; i < CountsList; i++)
					{
						Images [i].Images.color = ForArena;
					}
				} else
				{
					for (int i = 0; i < CountsList; i++)
					{
						Images [i].Images.color = ForLevel;
					}
				}
				// Storing the new pair stops the same recolor from repeating every frame.
				packStart = ProgressManager.instance.levels.active_pack;
				levelStart = ProgressManager.instance.levels.active_level;
			}
		}
	}
}
