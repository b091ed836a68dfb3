using System;
using UnityEngine;

/// <summary>
/// The daily bonus window. When the bonus is due, showing it collects it: coins and a full tank.
/// </summary>
public static class DailyBonusCanvasModel
{
	const int coins = 100;

	public static void Show()
	{
		if (!DailyBonus.isAvailable())
		{
			Debug.Log("DailyBonus: already collected today");
			return;
		}
		ProgressManager.instance.game.currency += coins;
		GameEnergyLogic.Reset();
		DailyBonus.lastCollectedDB = DateTime.Now;
		Debug.Log("DailyBonus: +" + coins + " coins, fuel refilled");
	}
}
