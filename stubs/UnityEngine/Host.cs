// Stand-in for the Unity player loop: the part of the engine the host program (player/) and the
// tests drive. One Frame() is one frame: fixed steps, Update, coroutines, LateUpdate, OnGUI, then
// pending destroys and scene loads. Not part of Unity's API; game code doesn't call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Coroutine> routines = new List<Coroutine> ();
		internal static List<(Object obj, float at)> destroys = new List<(Object, float)> ();
		static List<Component> pending = new List<Component> ();
		static int building;
		// scene loads asked for this frame, in order (a plain load drops the ones before it)
		static List<(string name, bool additive)> loads = new List<(string, bool)> ();
		static float fixedAccum;
		static List<string> release = new List<string> ();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo> ();

		public static Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject> ();
		public static Action<string> SceneBuilder;
		public static Func<string, GameObject> PrefabBuilder;
		public static List<string> log = new List<string> ();
		public static bool echo, quit;
		internal static bool prefabMode;

		public static void Log (string line)
		{
			log.Add (line);
			if (echo)
				Console.WriteLine (line);
		}

		internal static IEnumerable<GameObject> Live () { return objects.Where (g => !g.destroyed && !g.isPrefab).ToList (); }

		// Builds objects the way a scene or Instantiate does: Awake and OnEnable run after all of
		// them exist and their fields are set.
		public static void Build (Action build)
		{
			building++;
			try {
				build ();
			} finally {
				building--;
			}
			if (building == 0) {
				var list = pending.ToList ();
				pending.Clear ();
				foreach (Component c in list)
					Awaken (c);
			}
		}

		// Builds a prefab: its objects get no messages and are seen by no Find until instantiated.
		public static GameObject Prefab (string name, Func<GameObject> build)
		{
			prefabMode = true;
			try {
				GameObject go = null;
				Build (() => go = build ());
				return Prefabs [name] = go;
			} finally {
				prefabMode = false;
			}
		}

		internal static void Added (Component c)
		{
			if (building > 0)
				pending.Add (c);
			else
				Awaken (c);
		}

		static void Awaken (Component c)
		{
			if (c.awoken || c.destroyed || c.go.isPrefab || !c.go.activeInHierarchy)
				return;
			c.awoken = true;
			Call (c, "Awake");
			if (c is Behaviour b && b.enabled && !c.destroyed && c.go.activeInHierarchy)
				Call (c, "OnEnable");
		}

		internal static void ActiveChanged (GameObject go, bool active)
		{
			foreach (Component c in go.components.ToList ())
				if (active) {
					if (!c.awoken)
						Awaken (c);
					else if (c is Behaviour b && b.enabled)
						Call (c, "OnEnable");
				} else if (c.awoken) {
					routines.RemoveAll (r => r.owner == c);
					if (c is Behaviour b && b.enabled)
						Call (c, "OnDisable");
				}
			foreach (Transform child in go.transform.children.ToList ())
				if (child.gameObject.activeSelf)
					ActiveChanged (child.gameObject, active);
		}

		internal static MethodInfo Method (Type type, string name, int args)
		{
			var key = (type, name, args);
			if (!methods.TryGetValue (key, out MethodInfo m)) {
				for (Type t = type; m == null && t != null && t != typeof (Component); t = t.BaseType)
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length == args);
				methods [key] = m;
			}
			return m;
		}

		internal static void Call (Component c, string name, params object[] args)
		{
			MethodInfo m = Method (c.GetType (), name, args.Length);
			if (m == null)
				return;
			object r;
			try {
				r = m.Invoke (c, args);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException.ToString ());
				return;
			}
			if (r is IEnumerator e2 && c is MonoBehaviour mb)
				Start (mb, e2);
		}

		public static void SendMessage (GameObject go, string method, params object[] args)
		{
			// No error is logged when no component takes the message, unlike Unity's
			// GameObject.SendMessage with its default option.
			foreach (Component c in go.components.ToList ())
				if (!(c is Behaviour b) || b.enabled)
					Call (c, method, args);
		}

		// A message to every active component, as the engine sends Update, or the device OnApplicationPause.
		public static void Send (string method, params object[] args)
		{
			foreach (GameObject go in Live ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToList ())
						if (c.awoken && !c.destroyed && (!(c is Behaviour b) || b.enabled) && go.activeInHierarchy)
							Call (c, method, args);
		}

		static void RunStarts ()
		{
			foreach (GameObject go in Live ())
				foreach (Component c in go.components.ToList ())
					if (c.awoken && !c.started && !c.destroyed && go.activeInHierarchy && (!(c is Behaviour b) || b.enabled)) {
						c.started = true;
						Call (c, "Start");
					}
		}

		internal static Coroutine Start (MonoBehaviour owner, IEnumerator e)
		{
			var r = new Coroutine { owner = owner, root = e, method = e.GetType ().Name.Split ('>') [0].TrimStart ('<') };
			r.stack.Push (e);
			if (Step (r))
				routines.Add (r);
			return r;
		}

		internal static IEnumerator Later (MonoBehaviour owner, string method, float time)
		{
			yield return new WaitForSeconds (time);
			Call (owner, method);
		}

		// Runs a routine up to its next yield; false when it has ended.
		static bool Step (Coroutine r)
		{
			r.wait = null;
			r.waitFixed = false;
			r.frame = Time.frameCount;
			while (r.stack.Count > 0) {
				IEnumerator top = r.stack.Peek ();
				bool more;
				try {
					more = top.MoveNext ();
				} catch (Exception e) {
					Debug.LogError (e.ToString ());
					more = false;
					r.stack.Clear ();
				}
				if (!more) {
					if (r.stack.Count > 0)
						r.stack.Pop ();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested && !(y is CustomYieldInstruction ci && !ci.keepWaiting)) {
					r.stack.Push (nested);
					continue;
				}
				if (y is WaitForSeconds w)
					r.resumeAt = Time.time + w.seconds;
				r.waitFixed = y is WaitForFixedUpdate;
				r.wait = y;
				return true;
			}
			r.done = true;
			return false;
		}

		static bool Ready (Coroutine r)
		{
			if (r.frame >= Time.frameCount)
				return false;
			if (r.wait is WaitForSeconds)
				return Time.time >= r.resumeAt - 1e-5f;
			if (r.wait is Coroutine c)
				return c.done;
			return !r.waitFixed;
		}

		static void RunRoutines (bool fixedStep)
		{
			foreach (Coroutine r in routines.ToList ())
				if (routines.Contains (r)) {
					if (r.owner == null || !r.owner.gameObject.activeInHierarchy) {
						routines.Remove (r);
						continue;
					}
					if ((fixedStep ? r.waitFixed : Ready (r)) && !Step (r))
						routines.Remove (r);
				}
		}

		public static void Frame ()
		{
			Time.frameCount++;
			// Every frame lasts exactly 1/60 s of unscaled time, where Unity measures the real
			// time elapsed; realtimeSinceStartup advances by the same step, so real-time waits
			// count frames here too.
			Time.unscaledDeltaTime = 1f / 60f;
			Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += Time.unscaledDeltaTime;
			Time.realtimeSinceStartup += Time.unscaledDeltaTime;
			RunStarts ();
			fixedAccum += Time.deltaTime;
			// Every fixed step owed runs, with no cap like Unity's Time.maximumDeltaTime, so a
			// high timeScale runs many FixedUpdates in one frame.
			while (Time.timeScale > 0 && fixedAccum >= Time.fixedDeltaTime - 1e-6f) {
				fixedAccum -= Time.fixedDeltaTime;
				Time.fixedTime += Time.fixedDeltaTime;
				Send ("FixedUpdate");
				RunRoutines (true);
			}
			RunStarts ();
			Send ("Update");
			RunRoutines (false);
			Send ("LateUpdate");
			foreach (string name in release.ToList ())
				if (release.Remove (name))
					Press (name, false);
			// OnGUI runs once an event: a layout pass, then the repaint pass that shows the labels and
			// takes a tap
			string tapped = GUI.tapped;
			GUI.tapped = null;
			Send ("OnGUI");
			GUI.labels.Clear ();
			GUI.tapped = tapped;
			Send ("OnGUI");
			GUI.tapped = null;
			Input.EndFrame ();
			foreach (var d in destroys.Where (d => d.at <= Time.time + 1e-5f).ToList ()) {
				destroys.Remove (d);
				DestroyNow (d.obj);
			}
			if (loads.Count > 0)
				LoadNow ();
		}

		public static void Frames (int n)
		{
			for (int i = 0; i < n && !quit; i++)
				Frame ();
		}

		internal static void DestroyNow (Object obj)
		{
			if (obj == null)
				return;
			// Destroying a Transform here falls through and destroys its whole GameObject, whereas
			// Unity refuses to destroy a Transform and logs an error.
			if (obj is Component comp && !(comp is Transform)) {
				Release (comp);
				comp.go.components.Remove (comp);
				return;
			}
			if (!(obj is GameObject) && !(obj is Component)) {	// an asset, such as a texture
				obj.destroyed = true;
				return;
			}
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			foreach (Transform child in go.transform.children.ToList ())
				DestroyNow (child.gameObject);
			foreach (Component c in go.components.ToList ())
				Release (c);
			go.destroyed = true;
			go.transform.SetParent (null);
			objects.Remove (go);
		}

		static void Release (Component c)
		{
			routines.RemoveAll (r => r.owner == c);
			if (c.awoken && c.go.activeInHierarchy && c is Behaviour b && b.enabled)
				Call (c, "OnDisable");
			if (c.awoken)
				Call (c, "OnDestroy");
			c.destroyed = true;
		}

		internal static void RequestLoad (string name, bool additive)
		{
			if (!additive)
				loads.Clear ();
			loads.Add ((name, additive));
		}

		static void LoadNow ()
		{
			var list = loads.ToList ();
			loads.Clear ();
			foreach (var (name, additive) in list) {
				if (!additive) {
					foreach (GameObject go in Live ())
						if (go.transform.parent == null && !go.keep)
							DestroyNow (go);
					Application.loadedLevelName = name;
				}
				Log ("[scene] " + name + (additive ? " (additive)" : ""));
				Build (() => SceneBuilder?.Invoke (name));
			}
		}

		// Loads a scene at once (the host's first scene, and tests).
		public static void LoadScene (string name)
		{
			RequestLoad (name, false);
			LoadNow ();
		}

		public static void Reset ()
		{
			foreach (GameObject go in objects.ToList ()) {
				go.destroyed = true;
				go.components.ForEach (c => c.destroyed = true);
			}
			objects.Clear ();
			routines.Clear ();
			destroys.Clear ();
			pending.Clear ();
			Prefabs.Clear ();
			loads.Clear ();
			quit = false;
			log.Clear ();
			fixedAccum = 0;
			Time.Reset ();
			Input.Reset ();
			PlayerPrefs.Load ();
			Application.loadedLevelName = "";
		}

		public static void PressKey (KeyCode key) { Input.Press (key); }
		public static void HoldKey (KeyCode key, bool down) { Input.Hold (key, down); }
		public static void SetAxis (string axis, float value) { Input.axes [axis] = value; }
		public static void Click (Vector3 position) { Input.mousePosition = position; Input.Press (KeyCode.Mouse0); }

		// A tap on a UI element by its object name (its Button, or any pointer-click handler), or on
		// a GUI button by its label on the next frame. False when neither is found.
		public static bool Tap (string name)
		{
			GameObject go = Live ().FirstOrDefault (g => g.name == name && g.activeInHierarchy
				&& g.components.Any (c => c is UI.Button || c is EventSystems.IPointerClickHandler || c is EventSystems.IPointerDownHandler));
			if (go == null) {
				GUI.tapped = name;
				return GUI.labels.Contains (name);
			}
			var button = go.GetComponent<UI.Button> ();
			if (button != null)
				button.onClick.Invoke ();
			foreach (var h in go.GetComponents<EventSystems.IPointerClickHandler> ())
				h.OnPointerClick (new EventSystems.PointerEventData (null));
			if (button == null && go.GetComponent<EventSystems.IPointerClickHandler> () == null && Press (name, true))
				release.Add (name);
			return true;
		}

		// Holds (down) or lets go of a touch button by object name.
		public static bool Press (string name, bool down)
		{
			GameObject go = GameObject.Find (name);
			if (go == null)
				return false;
			foreach (var h in go.GetComponents<EventSystems.IPointerDownHandler> ())
				if (down)
					h.OnPointerDown (new EventSystems.PointerEventData (null));
			foreach (var h in go.GetComponents<EventSystems.IPointerUpHandler> ())
				if (!down)
					h.OnPointerUp (new EventSystems.PointerEventData (null));
			return true;
		}
	}
}
