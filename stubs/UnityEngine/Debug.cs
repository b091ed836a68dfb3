// Stand-in for Unity's Debug: the log goes to Host.log (and the console in the player).
namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		public static void Log (object message) { Host.Log (message?.ToString () ?? "Null"); }
		public static void LogError (object message) { Host.Log ("Error: " + message); }
		public static void DrawLine (Vector3 start, Vector3 end) { }
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
	}
}
