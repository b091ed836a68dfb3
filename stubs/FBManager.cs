// Stands in for the social sign-in plugin (log-in, user id, scores). Nobody is signed in here:
// LogIn reports OnLogged(false). A test may set isLogged and UserId before LogIn to act a sign-in.
using System;
using UnityEngine;

public static class FBManager
{
	public static event Action<bool> OnLogged;
	public static bool isLogged;
	public static string UserId;

	public static void LogIn()
	{
		Debug.Log("FBManager.LogIn: " + isLogged);
		if (OnLogged != null)
			OnLogged(isLogged);
	}

	public static int GetLastAvailableScore()
	{
		return 0;
	}

	public static void SubmitScore(int score)
	{
		Debug.Log("FBManager.SubmitScore " + score);
	}
}
