// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// ScriptableObject. Objects live in Host's lists; messages are called by name (see Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = "";

		public string name { get { return NameOf (); } set { SetName (value); } }
		internal virtual string NameOf () { return _name; }
		internal virtual void SetName (string value) { _name = value; }

		public static bool operator == (Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn)
				return an && bn;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }
		public override bool Equals (object o) { return o is Object u ? this == u : o == null && destroyed; }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name; }

		public static T Instantiate<T> (T original) where T : Object { return (T)Instantiate ((Object)original); }
		public static Object Instantiate (Object original)
		{
			// Only a GameObject or a Component can be copied here, so a ScriptableObject or any
			// other Object fails this cast, while Unity clones it too.
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object> ();
			GameObject clone = null;
			Host.Build (() => clone = GameObject.Clone (go, null, map));
			clone.name = go.name + "(Clone)";
			return original is GameObject ? clone : (Object)map [original];
		}
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject go = Instantiate (original);
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}
		public static void Destroy (Object obj) { Destroy (obj, 0f); }
		public static void Destroy (Object obj, float t)
		{
			if (obj != null)
				Host.destroys.Add ((obj, Time.time + t));
		}
		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.keep = true;
		}
		public static Object FindObjectOfType (Type type)
		{
			// Only components are searched, here and in FindObjectsOfType, so asking for
			// GameObject finds nothing, while Unity returns active GameObjects.
			foreach (GameObject go in Host.Live ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType (c))
							return c;
			return null;
		}
		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof (T)); }
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Host.Live ().Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().ToArray ();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal Transform _transform;
		internal bool activeSelfField = true, keep, isPrefab;
		public string tag = "Untagged";
		public int layer;

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			_transform = components.Contains (typeof (RectTransform)) ? new RectTransform () : new Transform ();
			Attach (_transform);
			isPrefab = Host.prefabMode;
			Host.objects.Add (this);
			foreach (Type t in components)
				if (t != typeof (RectTransform))
					AddComponent (t);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy { get { return !destroyed && activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool CompareTag (string t) { return tag == t; }

		void Attach (Component c)
		{
			c.go = this;
			components.Add (c);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (Type type)
		{
			if (type == typeof (RectTransform)) {
				var rt = new RectTransform ();
				rt.CopyFrom (_transform, true);
				components [components.IndexOf (_transform)] = rt;
				rt.go = this;
				_transform = rt;
				return rt;
			}
			var c = (Component)Activator.CreateInstance (type, true);
			Attach (c);
			Host.Added (c);
			return c;
		}

		public T GetComponent<T> () { return (T)(object)GetComponent (typeof (T)); }
		public Component GetComponent (Type type) { return components.FirstOrDefault (c => type.IsInstanceOfType (c) && !c.destroyed); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }
		public T GetComponentInChildren<T> () { return GetComponentsInChildren<T> ().FirstOrDefault (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false)
		{
			var list = new List<T> ();
			Collect (this, list, includeInactive, true);
			return list.ToArray ();
		}
		static void Collect<T> (GameObject go, List<T> list, bool inactive, bool self)
		{
			if (!self && !inactive && !go.activeSelf)
				return;
			list.AddRange (go.components.Where (c => !c.destroyed).OfType<T> ());
			foreach (Transform child in go.transform.children)
				Collect (child.gameObject, list, inactive, false);
		}

		public void SetActive (bool value)
		{
			if (value == activeSelfField)
				return;
			bool was = activeInHierarchy;
			activeSelfField = value;
			if (was != activeInHierarchy)
				Host.ActiveChanged (this, value);
		}

		public void SendMessage (string method, object arg = null)
		{
			Host.SendMessage (this, method, arg == null ? new object[0] : new[] { arg });
		}

		public static GameObject Find (string name)
		{
			if (name.Contains ('/')) {
				// The leading slash is dropped, so /Name matches an active object of that name at
				// any depth, while in Unity it matches root objects only.
				string[] parts = name.Trim ('/').Split ('/');
				GameObject root = Find (parts [0]);
				Transform t = root == null ? null : root.transform.Find (string.Join ("/", parts.Skip (1)));
				return t == null || !t.gameObject.activeInHierarchy ? null : t.gameObject;
			}
			return Host.Live ().FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			// A tag that is not defined gives an empty array here, unlike Unity, which throws a
			// UnityException.
			return Host.Live ().Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}

		// Copies a hierarchy as Instantiate does: constructors run, then the inspector's (serialized)
		// fields are copied, references into the copied hierarchy pointing at the copies.
		internal static GameObject Clone (GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var todo = new List<(Component, Component)> ();
			GameObject root = CloneTree (src, parent, map, todo);
			foreach (var (from, to) in todo)
				for (Type t = from.GetType (); t != typeof (Component) && t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (Serialized (f))
							f.SetValue (to, Copy (f.GetValue (from), map));
			return root;
		}
		static GameObject CloneTree (GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> todo)
		{
			var go = new GameObject (src.name, src.transform is RectTransform ? new[] { typeof (RectTransform) } : new Type[0]);
			go.isPrefab = false;
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfField = src.activeSelfField;
			map [src] = go;
			map [src.transform] = go.transform;
			go.transform.CopyFrom (src.transform);
			if (parent != null)
				go.transform.SetParent (parent, false);
			foreach (Component c in src.components)
				if (!(c is Transform)) {
					var copy = (Component)Activator.CreateInstance (c.GetType (), true);
					go.Attach (copy);
					if (c is Behaviour b)
						((Behaviour)copy).enabled = b.enabled;
					map [c] = copy;
					todo.Add ((c, copy));
				}
			foreach (Transform child in src.transform.children.ToArray ())
				CloneTree (child.gameObject, go.transform, map, todo);
			foreach (Component c in go.components)
				if (!(c is Transform))
					Host.Added (c);
			return go;
		}
		static bool Serialized (FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsDefined (typeof (NonSerializedAttribute)) || typeof (Delegate).IsAssignableFrom (f.FieldType))
				return false;
			if (!f.IsPublic && f.GetCustomAttribute<SerializeField> () == null)
				return false;
			// A field marked HideInInspector is copied here only when it holds an Object
			// reference; Unity still serializes such fields of any serializable type, so its
			// Instantiate copies them.
			return f.GetCustomAttribute<HideInInspector> () == null || typeof (Object).IsAssignableFrom (f.FieldType);
		}
		static object Copy (object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType ().IsValueType)
				return v;
			if (v is Object)
				return map.TryGetValue (v, out object m) ? m : v;
			if (v is Delegate d)
				return d.Target != null && map.TryGetValue (d.Target, out object nt) ? Delegate.CreateDelegate (d.GetType (), nt, d.Method) : d;
			if (v is Array a) {
				var n = Array.CreateInstance (a.GetType ().GetElementType (), a.Length);
				for (int i = 0; i < a.Length; i++)
					n.SetValue (Copy (a.GetValue (i), map), i);
				return n;
			}
			Type t = v.GetType ();
			if (v is IList l && t.IsGenericType) {
				var n = (IList)Activator.CreateInstance (t);
				foreach (object o in l)
					n.Add (Copy (o, map));
				return n;
			}
			if (t.IsDefined (typeof (SerializableAttribute), false) || v is Events.UnityEventBase) {
				object n = Activator.CreateInstance (t, true);
				for (Type b = t; b != null && b != typeof (object); b = b.BaseType)
					foreach (FieldInfo f in b.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue (n, Copy (f.GetValue (v), map));
				return n;
			}
			// Any other reference, such as a Dictionary or an object of a class without
			// Serializable, is shared with the original here; Unity does not serialize it, so its
			// clone keeps its constructor's value.
			return v;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started, enabledSeen;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		internal override string NameOf () { return go == null ? "" : go.name; }
		internal override void SetName (string value) { go.name = value; }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag (string t) { return go.tag == t; }
		public T GetComponent<T> () { return go.GetComponent<T> (); }
		public Component GetComponent (Type type) { return go.GetComponent (type); }
		public T[] GetComponents<T> () { return go.GetComponents<T> (); }
		public T GetComponentInChildren<T> () { return go.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) { return go.GetComponentsInChildren<T> (includeInactive); }
		public void SendMessage (string method, object arg = null) { go.SendMessage (method, arg); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value)
					return;
				_enabled = value;
				if (awoken && go.activeInHierarchy)
					Host.Call (this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine) { return Host.Start (this, routine); }
		public Coroutine StartCoroutine (string methodName, object value = null)
		{
			MethodInfo m = Host.Method (GetType (), methodName, value == null ? 0 : 1);
			return StartCoroutine ((IEnumerator)m.Invoke (this, value == null ? null : new[] { value }));
		}
		public void StopCoroutine (IEnumerator routine) { Host.routines.RemoveAll (r => r.owner == this && r.root == routine); }
		public void StopCoroutine (Coroutine routine) { Host.routines.Remove (routine); }
		public void StopCoroutine (string methodName) { Host.routines.RemoveAll (r => r.owner == this && r.method == methodName); }
		public void Invoke (string methodName, float time) { StartCoroutine (Host.Later (this, methodName, time)); }
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// No Awake or OnEnable message is sent here, while Unity calls both on the new instance.
		/// </summary>
		public static T CreateInstance<T> () where T : ScriptableObject, new() { return new T (); }
	}

	public class YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext () { return keepWaiting; }
		public void Reset () { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string method;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal bool done, waitFixed;
		internal float resumeAt;
		internal int frame;
		internal object wait;
	}
}
