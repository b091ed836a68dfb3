// Stand-in for Unity's Resources: text assets come from the output's Resources/ folder, prefabs
// from the host (Host.Prefabs, built on first use by Host.PrefabBuilder).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes (text); } }
	}

	public static class Resources
	{
		public static Object Load (string path)
		{
			if (Host.Prefabs.TryGetValue (path, out GameObject prefab) && prefab != null)
				return prefab;
			string dir = Path.Combine (AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path));
			string file = Directory.Exists (dir) ? Directory.GetFiles (dir, Path.GetFileName (path) + ".*").FirstOrDefault () : null;
			if (file != null)
				return new TextAsset { name = Path.GetFileName (path), text = File.ReadAllText (file) };
			return Host.PrefabBuilder?.Invoke (path);
		}
		public static T Load<T> (string path) where T : Object { return Load (path) as T; }
	}
}
