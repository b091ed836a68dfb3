using System;
using UnityEngine;

/// <summary>
/// The daily bonus is due a day after it was last collected.
/// </summary>
public static class DailyBonus
{
	public static bool isAvailable()
	{
		return DateTime.Now >= lastCollectedDB.AddDays(1);
	}

	public static DateTime lastCollectedDB
	{
		get { return ProgressManager.instance.game.lastCollectedDB; }
		set
		{
			ProgressManager.instance.game.lastCollectedDB = value;
			ProgressManager.instance.Save(ProgressManager.SaveType.Game);
			PlayerPrefs.Save();
		}
	}
}
