// Stands in for the platform game service (cloud save, leaderboards, achievements). Nothing is
// reached: calls are logged, achievement progress is kept here as a running total tests can read,
// and no cloud save is ever found (only a test raises OnAvailableSaveFound).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameCenterWrapper
{
	public enum AchievementType
	{
		FLIPPER, ACE, STRONGMAN, VALIANT, UNSTOPPABLE, DECUMAN, JUGGERNAUT, TRAINE_MECHANIC, JUNIOR_MECHANIC, SENIOR_MECHANIC
	}

	public static event Action OnAvailableSaveFound;
	public static Dictionary<AchievementType, int> achievements = new Dictionary<AchievementType, int>();

	public static void Init()
	{
		Debug.Log("GameCenterWrapper.Init");
	}

	public static void SaveGameSave()
	{
		Debug.Log("GameCenterWrapper.SaveGameSave");
	}

	public static void ShowCloudProgress()
	{
		Debug.Log("GameCenterWrapper.ShowCloudProgress");
	}

	public static void AchievementUpdate(AchievementType type, int value)
	{
		int total;
		achievements.TryGetValue(type, out total);
		achievements[type] = total + value;
		Debug.Log("GameCenterWrapper.AchievementUpdate " + type + " +" + value + " = " + achievements[type]);
	}

	public static void LeaderboardKillsSubmit(int kills)
	{
		Debug.Log("GameCenterWrapper.LeaderboardKillsSubmit " + kills);
	}

	public static void LeaderboardHighscoreSubmit(int score)
	{
		Debug.Log("GameCenterWrapper.LeaderboardHighscoreSubmit " + score);
	}

	public static void LeaderboardUIShow()
	{
		Debug.Log("GameCenterWrapper.LeaderboardUIShow");
	}

	public static void AchievementsShow()
	{
		Debug.Log("GameCenterWrapper.AchievementsShow");
	}

	// for tests: the service reports a cloud save
	public static void RaiseAvailableSaveFound()
	{
		OnAvailableSaveFound?.Invoke();
	}
}
