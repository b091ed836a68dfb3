// Stand-in for Unity's Random: System.Random behind Unity's Range rules.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		public static float value { get { return (float)rng.NextDouble(); } }

		// max is excluded; an empty range gives min
		public static int Range(int min, int max)
		{
			return max <= min ? min : rng.Next(min, max);
		}

		// min may be above max
		public static float Range(float min, float max)
		{
			return min + (float)rng.NextDouble() * (max - min);
		}
	}
}
