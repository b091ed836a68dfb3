using System.Collections;
using UnityEngine;

public static class Utilities
{
	/// <summary>
	/// Global number of a level among the story levels (9 per pack, arenas not counted).
	/// </summary>
	public static int LevelNumberGlobal(byte level, byte pack)
	{
		return (pack - 1) * 9 + level;
	}

	/// <summary>
	/// The global number of the last open level, for analytics. Pack 6 is the fifth location.
	/// </summary>
	public static string LastAvailableLevelGlobalString()
	{
		byte pack, level;
		ProgressManager.instance.levels.GetLastAvailable(out pack, out level);
		return LevelNumberGlobal(level, pack == 6 ? (byte)5 : pack).ToString();
	}

	/// <summary>
	/// Waits real time, so it runs on while Time.timeScale is 0. Yield it from a coroutine.
	/// </summary>
	public static IEnumerator WaitForRealSeconds(float time)
	{
		float end = Time.realtimeSinceStartup + time;
		while (Time.realtimeSinceStartup < end)
			yield return null;
	}
}
