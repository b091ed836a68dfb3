// Stand-in for Unity's Application: scene loads go through the host, on the next frame.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WindowsEditor }

	public static class Application
	{
		public static string loadedLevelName = "";
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		// PERSISTENT_DATA_PATH moves the save folder (PlayerPrefs' file lies there).
		public static string persistentDataPath {
			get {
				string p = Environment.GetEnvironmentVariable ("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty (p))
					p = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "car-racing-2d");
				Directory.CreateDirectory (p);
				return p;
			}
		}

		public static void LoadLevel (string name) { Host.RequestLoad (name, false); }
		public static void LoadLevelAdditive (string name) { Host.RequestLoad (name, true); }
		public static void OpenURL (string url) { Debug.Log ("OpenURL " + url); }
		public static void Quit ()
		{
			Debug.Log ("Application.Quit");
			Host.quit = true;
		}
	}
}
