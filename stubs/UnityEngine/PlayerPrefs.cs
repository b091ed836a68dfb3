// Stand-in for Unity's PlayerPrefs: held in memory, written by Save() to a file in
// Application.persistentDataPath and read back at start-up.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static string file { get { return Path.Combine (Application.persistentDataPath, "playerprefs.json"); } }

		static PlayerPrefs () { Load (); }

		internal static void Load ()
		{
			values = File.Exists (file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>> (File.ReadAllText (file)) : new Dictionary<string, JsonElement> ();
		}

		static void Set (string key, object value) { values [key] = JsonSerializer.SerializeToElement (value); }
		public static void SetInt (string key, int value) { Set (key, value); }
		public static void SetString (string key, string value) { Set (key, value); }
		public static int GetInt (string key, int defaultValue = 0)
		{
			return values.TryGetValue (key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32 (out int v) ? v : defaultValue;
		}
		public static string GetString (string key, string defaultValue = "")
		{
			return values.TryGetValue (key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString () : defaultValue;
		}
		public static bool HasKey (string key) { return values.ContainsKey (key); }
		/// <summary>
		/// Unity also writes the prefs to disk on quit by itself; this stub writes them only when
		/// Save is called.
		/// </summary>
		public static void Save () { File.WriteAllText (file, JsonSerializer.Serialize (values)); }
	}
}
