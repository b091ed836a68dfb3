// What the Unity editor's scenes and prefabs hold, as far as the scripts look it up or the
// inspector wires it. A scene is built by the static method of its name in Scenes (race scenes
// "<pack>_<baseLevel>" by Race), a prefab by the method named in Prefab().
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	public static void Install ()
	{
		Host.SceneBuilder = Build;
		Host.PrefabBuilder = Prefab;
	}

	public static void Build (string scene)
	{
		Match race = Regex.Match (scene, @"^(\d+)_(\d+)$");
		if (race.Success) {
			Race (int.Parse (race.Groups [1].Value), int.Parse (race.Groups [2].Value));
			return;
		}
		MethodInfo m = typeof (Scenes).GetMethod (scene.Replace (" ", ""), BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, Type.EmptyTypes);
		if (m == null)
			Debug.Log ("(scene " + scene + " holds nothing the scripts need)");
		else
			m.Invoke (null, null);
	}

	// A GameObject with the given parent, tag and active state.
	public static GameObject Go (string name, Transform parent = null, bool active = true, string tag = null, bool ui = false)
	{
		var go = ui ? new GameObject (name, typeof (RectTransform)) : new GameObject (name);
		if (parent != null)
			go.transform.SetParent (parent, false);
		if (tag != null)
			go.tag = tag;
		go.SetActive (active);
		return go;
	}

	// Adds a component and fills its inspector fields; Awake runs once the scene is built.
	public static T Add<T> (this GameObject go, Action<T> fill = null) where T : Component
	{
		T c = go.AddComponent<T> ();
		fill?.Invoke (c);
		return c;
	}

	// Sets an inspector field the script keeps private ([SerializeField]).
	public static void Set (object target, string field, object value)
	{
		target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue (target, value);
	}

	public static Text Label (string name, Transform parent, string text = "", bool active = true)
	{
		return Go (name, parent, active, ui: true).Add<Text> (t => t.text = text);
	}

	public static Button Btn (string name, Transform parent, UnityAction onClick = null, bool active = true)
	{
		Button b = Go (name, parent, active, ui: true).Add<Button> ();
		if (onClick != null)
			b.onClick.AddListener (onClick);
		return b;
	}

	public static GameObject Panel (string name, Transform parent, bool active = false)
	{
		return Go (name, parent, active, ui: true);
	}

	static GameObject Prefab (string name)
	{
		Match m = Regex.Match (name, @"^(.*?)_?(\d+)?_?(\d+)?$");
		MethodInfo b = typeof (Scenes).GetMethod ("Prefab_" + m.Groups [1].Value, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
		if (b == null)
			return null;
		object[] args = new object[b.GetParameters ().Length];
		for (int i = 0; i < args.Length; i++)
			args [i] = int.Parse (m.Groups [i + 2].Value);
		return Host.Prefab (name, () => (GameObject)b.Invoke (null, args));
	}
}
