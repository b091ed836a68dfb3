// Stands in for the platform game service (cloud save, leaderboards, achievements). Nothing is
// reached: calls are logged, achievement progress is kept here for tests to read (the game reports
// its current count, e.g. all flips so far; like the service, progress is never lowered), and no
// cloud save is ever found (only a test raises OnAvailableSaveFound).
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
		int best;
		achievements.TryGetValue(type, out best);
		achievements[type] = Math.Max(best, value);
		Debug.Log("GameCenterWrapper.AchievementUpdate " + type + " " + value);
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
