// Stand-in for Unity's Time: the host advances it by a fixed 1/60 s a frame.
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, unscaledDeltaTime, time, unscaledTime, realtimeSinceStartup, fixedTime;
		public static float fixedDeltaTime = 1f / 60f, timeScale = 1f;
		public static int frameCount;

		internal static void Reset ()
		{
			deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = fixedTime = 0;
			fixedDeltaTime = 1f / 60f;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}
